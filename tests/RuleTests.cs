/*
 * Checks edge rules that the jobs depend on, each starting from a fresh first launch through
 * GameTest: existing balances survive first launch, level pages stop at both ends, locked cars
 * cannot be bought, and the fine floor holds. It also covers which driving choices spare a zone's
 * 100-coin fine and which incur it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : GameTest
{
    /// <summary>
    /// Only empty prefs get the 2500-coin and level-1 grant.
    /// </summary>
    [Fact]
    public void FirstLaunchKeepsAnExistingBalanceAndLevel()
    {
        PlayerPrefs.SetInt("CoinsEarned", 300);
        PlayerPrefs.SetInt("LevelInfo", 4);
        Do("wait 0.1");
        Assert.Equal(300, Coins);
        Assert.Equal(4, PlayerPrefs.GetInt("LevelInfo"));
    }

    /// <summary>
    /// Left on the first page stays at 0. After eleven Rights the panel is at −15500 = 10 × 1550,
    /// so there are eleven pages and the last click is ignored.
    /// </summary>
    [Fact]
    public void LevelPagesStopAtBothEnds()
    {
        Do("wait 0.1", "click Play", "click Left", "wait 0.5");
        Assert.Equal(0, GameObject.Find("LevelPanel").transform.localPosition.x);
        for (int i = 0; i < 11; i++) Do("click Right", "wait 0.5");
        Assert.Equal(-15500, GameObject.Find("LevelPanel").transform.localPosition.x, 1);
    }

    /// <summary>
    /// Car 2 is not affordable with 2500 coins, so Select answers "Select is locked". Once car 1 is
    /// bought it shows no price and Select costs nothing, leaving 500.
    /// </summary>
    [Fact]
    public void UnaffordableCarStaysLockedAndABoughtCarCostsNothingTheSecondTime()
    {
        Do("wait 0.1", "click Play", "click Level_1", "click Next");
        Assert.Equal("Select is locked", Do("click Select"));
        Do("click Prev", "click Select", "click Home", "click Play", "click Level_1");
        Assert.False(Shown("PriceImage"));
        Assert.True(Find<Button>("Select").interactable);
        Do("click Select");
        Assert.Equal(500, Coins);
    }

    /// <summary>
    /// Belted driving is not fined. With 60 coins, an unbelted fine of 100 stops at 1 instead of
    /// reaching −40.
    /// </summary>
    [Fact]
    public void SeatBeltSparesTheBeltedAndTheFineFloorsAtOne()
    {
        ToGamePlay();
        Do("click BeltOff", "click EngineOff", "drive 20 3");
        Assert.Equal(500, Coins);
        PlayerPrefs.SetInt("CoinsEarned", 60);
        Do("click BeltnOn", "drive 20 3");
        Assert.Equal(1, Coins);
    }

    /// <summary>
    /// A drive at 60 passes the limit without a sign; one at 90 shows it.
    /// </summary>
    [Fact]
    public void SpeedLimitSignShowsOnlyOverTheLimit()
    {
        ToGamePlay();
        Do("drive 60 20");
        Assert.False(Shown("SpeedLimitMinus"));
        Do("drive 90 15");
        Assert.True(Shown("SpeedLimitMinus"));
    }

    /// <summary>
    /// Halting at speed 0 inside the stop zone sets isStoped and spares the stop fine.
    /// </summary>
    [Fact]
    public void StoppingInTheStopZoneSparesItsFine()
    {
        ToGamePlay();
        Do("drive 30 45", "drive 0 0.5", "drive 30 8");
        Assert.True(Ui.isStoped);
        Assert.Equal(500, Coins);
        Assert.False(Shown("StopMinus"));
    }

    /// <summary>
    /// With both indicators on, a stop and slower speeds, no fine is taken; speeding up to 40
    /// afterwards costs 100.
    /// </summary>
    [Fact]
    public void IndicatorsAndSlowingSpareTheirFinesAndSpeedingUpAfterSlowingIsFined()
    {
        ToGamePlay();
        // Stopped at the stop sign, 30 km/h out of the speed checker, 20 km/h out of the slow zone, then past the U-turn.
        Do("click LeftIndOff", "click RightIndOff", "drive 30 45", "drive 0 0.5", "drive 30 65", "drive 20 32");
        Assert.Equal(500, Coins);
        Assert.True(Ui.isLeftIndicatorOn && Ui.isRightIndicatorOn && Ui.isSlowed && Ui.UTurnSuccessful);
        Do("drive 40 -30");
        Assert.Equal(400, Coins);
        Assert.True(Shown("SlowMinus"));
    }

    /// <summary>
    /// Switching off the right indicator before the turn ends costs 100.
    /// </summary>
    [Fact]
    public void RightIndicatorSwitchedOffBeforeTheTurnEndsIsFined()
    {
        ToGamePlay();
        Do("click LeftIndOff", "click RightIndOff", "drive 30 45", "drive 0 0.5", "drive 30 44.5");
        Assert.Equal(500, Coins);
        Do("click RightIndOn", "drive 30 10");
        Assert.Equal(400, Coins);
        Assert.True(Shown("indicatorMinus"));
    }

    /// <summary>
    /// The balance is read after the first 140-unit drive, because fines taken earlier on the route
    /// vary; the no-U-turn zone then fines once, and the drive back adds nothing.
    /// </summary>
    [Fact]
    public void NoUturnFinesUntilDestroyNoUturnDisablesIt()
    {
        ToGamePlay();
        Do("drive 30 140");
        int before = Coins;
        Do("drive 30 30");
        Assert.Equal(before - 100, Coins);
        Do("drive 30 -30");
        Assert.Equal(before - 100, Coins);
    }
}
