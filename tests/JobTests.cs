/*
 * Runs the game's scenes through ExampleHost text commands ("wait", "click", "drive", "send") and
 * checks the outcome in scene objects, PlayerPrefs, static counters and the lines written to
 * Console. GameTest's constructor clears that shared state and points Console at log before the
 * host starts, so every test begins at a first launch. Do runs commands in order, and the helpers
 * read coins, the gameplay UI and named objects. JobTests takes one job per test, from the loading
 * bar to fines in the driving zones, then builds SmoothFollow, TimedObjectActivator and
 * TimedObjectDestructor in an empty scene and checks them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example host's scenes with a player's commands, from first launch.
public abstract class GameTest
{
    /// <summary>
    /// Only this test's Console output lands here, because a new instance is made per test;
    /// assertions search it for "Ads:", "Billing:" and "SoundManager:" lines.
    /// </summary>
    protected readonly StringWriter log = new StringWriter();

    /// <summary>
    /// Order matters: prefs, counters and time scale are reset and Console redirected before
    /// ExampleHost.Start, so anything the host writes from its start onward is captured in log.
    /// </summary>
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        // These counters are static and would otherwise carry over from the previous test; the
        // restart test relies on their sum being 0 after a reset.
        RCC_CarControllerV3.leftNumber = RCC_CarControllerV3.rightNumber = RCC_UIDashboardButton.num = 0;
        // A test that leaves the game paused would leave the scale low (pausing sets 0.00001),
        // which would slow every wait in the next test.
        Time.timeScale = 1;
        Console.SetOut(log);
        ExampleHost.Start();
    }

    /// <summary>
    /// Only the answer to the last command is returned, null when none is given; earlier answers
    /// are dropped, so the answer to check must come last, as with "click Select" returning "Select
    /// is locked".
    /// </summary>
    protected static string Do(params string[] commands)
    {
        string answer = null;
        foreach (string command in commands) answer = ExampleHost.Do(command);
        return answer;
    }

    /// <summary>
    /// Throws rather than returning null when no object has that name; use Shown to test for
    /// presence.
    /// </summary>
    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// The balance lives in the CoinsEarned pref, so tests can also set it directly before acting.
    /// </summary>
    protected static int Coins => PlayerPrefs.GetInt("CoinsEarned");

    protected static GamePlayUi Ui => UnityEngine.Object.FindObjectOfType<GamePlayUi>();

    // From first launch into level 1 with the first car bought (500 coins left), objective dismissed.
    protected static void ToGamePlay(bool dismissObjective = true)
    {
        // The 0.1 s wait lets loading reach MainMenu and first launch grant 2500 coins; Select
        // then buys car 1, leaving 500, so that car costs 2500 − 500 = 2000.
        Do("wait 0.1", "click Play", "click Level_1", "click Select");
        // Left undismissed, the objective keeps the game paused and the timer held, which the
        // objective and timer tests need.
        if (dismissObjective) Do("click OK");
    }

    /// <summary>
    /// Reaches only non-public instance fields; a wrong name or a public field makes GetField
    /// return null, and SetValue then throws.
    /// </summary>
    protected static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    /// <summary>
    /// Loads a scene whose builder makes nothing, so component tests start from an empty scene.
    /// </summary>
    protected static void EmptyScene()
    {
        Engine.Scenes["Test"] = () => { };
        Engine.Load("Test");
    }

}

// One test a job of shared/jobs.md.
public class JobTests : GameTest
{
    /// <summary>
    /// At 0.04 s the bar shows a third, at 0.06 s two thirds, and by 0.1 s MainMenu is open, which
    /// is why other tests wait 0.1 s before their first click.
    /// </summary>
    [Fact]
    public void LoadingBarFollowsTheLoadThenOpensMainMenu()
    {
        Do("wait 0.04");
        Assert.Equal("Loading", Engine.sceneName);
        Assert.Equal(1 / 3f, Find<Image>("InnerBar").fillAmount, 3);
        Do("wait 0.02");
        Assert.Equal(2 / 3f, Find<Image>("InnerBar").fillAmount, 3);
        Do("wait 0.04");
        Assert.Equal("MainMenu", Engine.sceneName);
    }

    /// <summary>
    /// With empty prefs, first launch sets 2500 coins and level 1; RuleTests checks that existing
    /// values are kept.
    /// </summary>
    [Fact]
    public void FirstLaunchGrantsCoinsAndLevelOne()
    {
        Do("wait 0.1");
        Assert.Equal(2500, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelInfo"));
        Assert.Contains("Ads: scene ad 1 asked for", log.ToString());
    }

    /// <summary>
    /// Only Play changes the scene; the other four buttons leave MainMenu open and are recognised
    /// by their log lines.
    /// </summary>
    [Fact]
    public void MainMenuButtonsReachLevelSelectionAdsAndUnpaidBilling()
    {
        Do("wait 0.1", "click RateUs", "click MoreGames", "click Restore", "click NoAds", "click Play");
        Assert.Contains("Ads: rate us asked for", log.ToString());
        Assert.Contains("Ads: more games asked for", log.ToString());
        Assert.Contains("Billing: no purchases to restore", log.ToString());
        Assert.Contains("Billing: no_ads unpaid", log.ToString());
        Assert.Equal("LevelSelection", Engine.sceneName);
    }

    /// <summary>
    /// LevelInfo is raised only after the 0.1 s wait, once first launch has written 1, so the level
    /// buttons read 3 when the selection opens: levels 1 to 3 are open and 4 is not.
    /// </summary>
    [Fact]
    public void LevelSelectionUnlocksStoredLevelsPagesAndOpensTheShop()
    {
        Do("wait 0.1");
        PlayerPrefs.SetInt("LevelInfo", 3);
        Do("click Play");
        Assert.True(Find<Button>("Level_3").interactable);
        Assert.False(Find<Button>("Level_4").interactable);
        // Each page step moves LevelPanel by 1550 local units and finishes within 0.5 s.
        Do("click Right", "wait 0.5");
        Assert.Equal(-1550, GameObject.Find("LevelPanel").transform.localPosition.x, 1);
        Do("click Left", "wait 0.5");
        Assert.Equal(0, GameObject.Find("LevelPanel").transform.localPosition.x, 1);
        Do("click Home");
        Assert.Equal("MainMenu", Engine.sceneName);
        Do("click Play");
        // Taken while LevelSelection is still loaded, since the click below moves on to
        // CarSelection.
        Image loading = UnityEngine.Object.FindObjectOfType<LevelSelectionManager>().LoadingImage;
        Do("click Level_2");
        Assert.True(loading.gameObject.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelSelected"));
        Assert.Equal("CarSelection", Engine.sceneName);
    }

    /// <summary>
    /// Car 1 costs 2000, within the 2500 granted, so Select is enabled; car 2 is not affordable.
    /// The camera sits at the matching CameraPosition after a 1 s move.
    /// </summary>
    [Fact]
    public void CarSelectionShowsPricesWrapsAndBuysTheCar()
    {
        Do("wait 0.1", "click Play", "click Level_1", "wait 1");
        Assert.Equal(GameObject.Find("CameraPosition1").transform.position.ToString(), GameObject.Find("Main Camera").transform.position.ToString());
        Assert.Equal("2500", Find<Text>("CoinsText").text);
        Assert.Equal("Price1", Find<Image>("PriceImage").sprite.name);
        Assert.True(Find<Button>("Select").interactable);
        Do("click Next", "wait 1");
        Assert.Equal(GameObject.Find("CameraPosition2").transform.position.ToString(), GameObject.Find("Main Camera").transform.position.ToString());
        Assert.Equal("Price2", Find<Image>("PriceImage").sprite.name);
        Assert.False(Find<Button>("Select").interactable);
        // Prev from car 2 goes to car 1 and then wraps to car 5.
        Do("click Prev", "click Prev", "wait 1");
        Assert.Equal(GameObject.Find("CameraPosition5").transform.position.ToString(), GameObject.Find("Main Camera").transform.position.ToString());
        Assert.Equal("Price5", Find<Image>("PriceImage").sprite.name);
        // Next wraps from car 5 back to car 1; buying it leaves 500. CarSelected counts from 0
        // while the unlock key counts from 1.
        Do("click Next", "click Select");
        Assert.Equal(500, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("Car1Unloacked"));
        Assert.Equal(0, PlayerPrefs.GetInt("CarSelected"));
        Assert.Equal("GamePlay", Engine.sceneName);
        // Home leads to MainMenu both from GamePlay and from CarSelection.
        Do("click Home", "click Play", "click Level_1", "click Home");
        Assert.Equal("MainMenu", Engine.sceneName);
    }

    /// <summary>
    /// 20000 coins make car 3 affordable; two Nexts select it. Level 3 uses spawn point index 2, a
    /// 02:15 timer, and its objective text is complete only after 2 s.
    /// </summary>
    [Fact]
    public void LevelStartPlacesTheSelectedCarInTheSelectedLevel()
    {
        Do("wait 0.1");
        PlayerPrefs.SetInt("LevelInfo", 3);
        PlayerPrefs.SetInt("CoinsEarned", 20000);
        Do("click Play", "click Level_3", "click Next", "click Next", "click Select");
        GameObject car = GameObject.FindWithTag("Player");
        Assert.Equal("Car3", car.name);
        Assert.True(Shown("Level3"));
        Assert.False(Shown("Level1"));
        Assert.Equal(Ui.PlayerSpawnPoint[2].transform.position.ToString(), car.transform.position.ToString());
        Assert.Same(car.transform, Find<RCC_Camera>("RCCCamera").playerCar);
        Assert.Equal("L", Ui.ObjectiveText.text);
        Do("wait 2");
        Assert.Equal("Level 3: obey every sign.", Ui.ObjectiveText.text);
        Assert.Equal("02:15", Ui.TImerText.text);
    }

    /// <summary>
    /// Without OK the objective keeps the game paused. Pause sets the time scale to 0.00001 rather
    /// than 0 and asks for scene ad 3; Resume sets it back to 1.
    /// </summary>
    [Fact]
    public void OkDismissesTheObjectiveAndPauseFreezesUntilResume()
    {
        ToGamePlay(false);
        Assert.True(Ui.isPaused);
        Do("click OK");
        Assert.False(Shown("ObjectiveImage"));
        Assert.False(Ui.isPaused);
        Do("click Pause");
        Assert.True(Shown("PausePanel"));
        Assert.True(Ui.isPaused);
        Assert.Equal(0.00001f, Time.timeScale);
        Assert.Contains("Ads: scene ad 3 asked for", log.ToString());
        Do("click Resume");
        Assert.False(Shown("PausePanel"));
        Assert.False(Ui.isPaused);
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// The button named BeltOff turns the belt on and swaps to BeltnOn. Clicking EngineOff starts
    /// the engine; two unbelted drives then cost a single 100-coin fine: 500 → 400.
    /// </summary>
    [Fact]
    public void SeatBeltTogglesAndDrivingUnbeltedFinesOnce()
    {
        ToGamePlay();
        Do("click BeltOff");
        Assert.True(Shown("BeltnOn") && !Shown("BeltOff") && Ui.isBeltOn);
        Do("click BeltnOn");
        Assert.True(Shown("BeltOff") && !Shown("BeltnOn") && !Ui.isBeltOn);
        Do("click EngineOff", "drive 20 3", "drive 20 3");
        Assert.Equal(400, Coins);
        Assert.True(Shown("SeatBeltMinus"));
    }

    /// <summary>
    /// Each button shows the current state, so clicking EngineOff starts the engine and shows
    /// EngineOn.
    /// </summary>
    [Fact]
    public void EngineButtonStartsAndStopsTheEngine()
    {
        ToGamePlay();
        Do("click EngineOff");
        Assert.True(RCC_UIDashboardButton.EngineisStartted);
        Assert.True(Shown("EngineOn") && !Shown("EngineOff"));
        Do("click EngineOn");
        Assert.False(RCC_UIDashboardButton.EngineisStartted);
        Assert.True(Shown("EngineOff") && !Shown("EngineOn"));
    }

    /// <summary>
    /// Each indicator is held in a static counter, set to 1 when on and 0 when off.
    /// </summary>
    [Fact]
    public void IndicatorButtonsToggleTheCarsIndicators()
    {
        ToGamePlay();
        Do("click LeftIndOff", "click RightIndOff");
        Assert.Equal(1, RCC_CarControllerV3.leftNumber);
        Assert.Equal(1, RCC_CarControllerV3.rightNumber);
        Assert.True(Shown("LeftIndOn") && !Shown("LeftIndOff") && Shown("RightIndOn") && !Shown("RightIndOff"));
        Do("click LeftIndOn");
        Assert.Equal(0, RCC_CarControllerV3.leftNumber);
        Assert.True(Shown("LeftIndOff") && !Shown("LeftIndOn"));
    }

    /// <summary>
    /// Restart reloads GamePlay with the objective shown, the engine off and all three counters at
    /// 0. Next goes from level 1 to 2; from level 8 it opens MainMenu.
    /// </summary>
    [Fact]
    public void RestartResetsNextAdvancesUntilLevelEightAndHomeOpensTheMenu()
    {
        ToGamePlay();
        Do("click EngineOff", "click LeftIndOff", "click RightIndOff", "click Restart");
        Assert.Equal("GamePlay", Engine.sceneName);
        Assert.True(Shown("ObjectiveImage") && Shown("EngineOff"));
        Assert.False(RCC_UIDashboardButton.EngineisStartted);
        Assert.Equal(0, RCC_UIDashboardButton.num + RCC_CarControllerV3.leftNumber + RCC_CarControllerV3.rightNumber);
        Do("click Next");
        Assert.Equal(2, PlayerPrefs.GetInt("LevelSelected"));
        Assert.True(Shown("Level2"));
        PlayerPrefs.SetInt("LevelSelected", 8);
        Do("click Next");
        Assert.Equal("MainMenu", Engine.sceneName);
        Do("click Play", "click Level_1", "click Select", "click Home");
        Assert.Equal("MainMenu", Engine.sceneName);
    }

    /// <summary>
    /// Level 1 starts at 01:30 and holds for the 2 s the objective is open. After OK, 1.1 s shows
    /// 01:29, the 5 s pause adds nothing, and the remaining 90 − 1.1 − 88 = 0.9 s runs out in the
    /// final wait.
    /// </summary>
    [Fact]
    public void LevelTimerHoldsWhilePausedAndFailsTheLevelAtZero()
    {
        ToGamePlay(false);
        Do("wait 2");
        Assert.Equal("01:30", Ui.TImerText.text);
        Do("click OK", "wait 1.1");
        Assert.Equal("01:29", Ui.TImerText.text);
        Do("click Pause", "wait 5", "click Resume");
        Assert.Equal("01:29", Ui.TImerText.text);
        Do("wait 88");
        Assert.False(Shown("LevelFailedPanel"));
        Do("wait 1");
        Assert.Equal("00:00", Ui.TImerText.text);
        Assert.True(Shown("LevelFailedPanel"));
        Assert.Equal("Time is up!", Ui.LevelFailText.text);
    }

    /// <summary>
    /// Nine 100-coin fines are expected; CheckStraight's flag is set during the long drive and
    /// cleared by the next one.
    /// </summary>
    [Fact]
    public void DrivingThroughEveryZoneWithoutCareFinesAtEachRule()
    {
        ToGamePlay();
        // The 500 left after buying would floor at 1 under nine fines, so the balance is raised to
        // keep 5000 − 900 = 4100 exact.
        PlayerPrefs.SetInt("CoinsEarned", 5000);
        Do("drive 70 240");
        Assert.True(Find<CheckStraightTrigger>("CheckStraight").PlayerIsNotStraight);
        Do("drive 70 10");
        Assert.False(Find<CheckStraightTrigger>("CheckStraight").PlayerIsNotStraight);
        // Stop sign, both lanes, right turn, slow zone, U-turn, no U-turn, do not enter, straight only.
        Assert.Equal(5000 - 9 * 100, Coins);
        foreach (string sign in new[] { "SpeedLimitMinus", "StopMinus", "LaneSwitchMinus", "indicatorMinus", "SlowMinus", "NoUturnMinus", "DonotEnterMinus", "GoStraightMinus" })
            Assert.True(Shown(sign), sign);
        Assert.False(Ui.isSpeedLimited);
        Assert.True(Ui.isParkedRight && Ui.DontEnter && Ui.GoStraight);
        Assert.Equal(70, Ui.FirstSpeed);
    }

    /// <summary>
    /// "send" calls Destroy on SeatBeltMinus, as an animation event would, and the sign disappears.
    /// </summary>
    [Fact]
    public void AnimationEventHidesTheFineSign()
    {
        ToGamePlay();
        Do("click EngineOff", "drive 20 3");
        Assert.True(Shown("SeatBeltMinus"));
        Do("send SeatBeltMinus Destroy");
        Assert.False(Shown("SeatBeltMinus"));
    }

    /// <summary>
    /// Every click writes one "SoundManager: sound played" line, so the count must equal the 17
    /// clicks; lines are split on '\n', and a trailing '\r' would not affect StartsWith.
    /// </summary>
    [Fact]
    public void EveryButtonPressPlaysTheButtonSound()
    {
        string[] clicks = { "click RateUs", "click Play", "click Right", "click Left", "click Level_1", "click Next", "click Prev", "click Select", "click OK",
            "click BeltOff", "click EngineOff", "click LeftIndOff", "click RightIndOff", "click Pause", "click Resume", "click Restart", "click Home" };
        Do("wait 0.1");
        Do(clicks);
        Assert.Equal(clicks.Length, log.ToString().Split('\n').Count(line => line.StartsWith("SoundManager: sound played")));
    }

    /// <summary>
    /// The target at (5, 0, 5) faces yaw 90; the camera settles 10 units behind it along −x and 5
    /// above, so its pitch is atan(5 / 10) = 26.57°.
    /// </summary>
    [Fact]
    public void SmoothFollowSettlesBehindAndAboveItsTarget()
    {
        EmptyScene();
        var target = new GameObject("Target");
        target.transform.position = new Vector3(5, 0, 5);
        target.transform.localEulerAngles = new Vector3(0, 90, 0);
        var follow = new GameObject("Camera").AddComponent<SmoothFollow>();
        Set(follow, "target", target.transform);
        Set(follow, "rotationDamping", 3f);
        Set(follow, "heightDamping", 2f);
        Do("wait 5");
        Assert.Equal("(-5.00, 5.00, 5.00)", follow.transform.position.ToString());
        Assert.Equal(90, follow.transform.eulerAngles.y, 1);
        Assert.Equal(26.57f, follow.transform.eulerAngles.x, 1);
    }

    /// <summary>
    /// builds counts runs of the scene builder, so the ReloadLevel entry at 3 s shows up as a
    /// second build. The holder is kept inactive until its entries are set. Timeline: nothing at
    /// 0.9 s; activate and deactivate by 1.1 s; doomed gone by 2.1 s; reload by 3.1 s.
    /// </summary>
    [Fact]
    public void TimedObjectActivatorActsAfterEachDelay()
    {
        int builds = 0;
        GameObject shown = null, hidden = null, doomed = null;
        TimedObjectActivator.Entry Entry(GameObject target, TimedObjectActivator.Action action, float delay) =>
            new TimedObjectActivator.Entry { target = target, action = action, delay = delay };
        Engine.Scenes["Test"] = () =>
        {
            builds++;
            shown = new GameObject("Shown");
            shown.SetActive(false);
            hidden = new GameObject("Hidden");
            doomed = new GameObject("Doomed");
            var holder = new GameObject("Activator");
            holder.SetActive(false);
            holder.AddComponent<TimedObjectActivator>().entries.entries = new[] { Entry(shown, TimedObjectActivator.Action.Activate, 1),
                Entry(hidden, TimedObjectActivator.Action.Deactivate, 1), Entry(doomed, TimedObjectActivator.Action.Destroy, 2),
                Entry(null, TimedObjectActivator.Action.ReloadLevel, 3) };
            holder.SetActive(true);
        };
        Engine.Load("Test");
        Do("wait 0.9");
        Assert.True(!shown.activeSelf && hidden.activeSelf);
        Do("wait 0.2");
        Assert.True(shown.activeSelf && !hidden.activeSelf && doomed);
        Do("wait 1");
        // UnityEngine.Object converts to false once destroyed.
        Assert.False(doomed);
        Assert.Equal(1, builds);
        Do("wait 1");
        Assert.Equal(2, builds);
    }

    /// <summary>
    /// Both parents are destroyed between 0.9 and 1.1 s; the child survives only when
    /// m_DetachChildren is true.
    /// </summary>
    [Fact]
    public void TimedObjectDestructorDestroysAfterItsTimeoutKeepingChildrenWhenAsked()
    {
        EmptyScene();
        (GameObject, GameObject) Timed(bool detach)
        {
            var parent = new GameObject("Timed");
            parent.SetActive(false);
            var child = new GameObject("Child");
            child.transform.parent = parent.transform;
            Set(parent.AddComponent<TimedObjectDestructor>(), "m_DetachChildren", detach);
            parent.SetActive(true);
            return (parent, child);
        }
        var (keeping, kept) = Timed(true);
        var (losing, lost) = Timed(false);
        Do("wait 0.9");
        Assert.True(keeping && losing);
        Do("wait 0.2");
        Assert.False(keeping || losing || lost);
        Assert.True(kept);
    }
}
