using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void FirstLaunchGrantsCoinsAndLevelOne()
    {
        Engine.Scenes["MainMenu"] = () => new GameObject("MainMenu").AddComponent<MainMenu_UiManager>();
        Engine.Load("MainMenu");
        Engine.Frame(0.02f);
        Assert.Equal(2500, PlayerPrefs.GetInt("CoinsEarned"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelInfo"));
    }
}
