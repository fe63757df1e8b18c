using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/jobs.md, played through the example host's scenes with a player's commands.
public class JobTests
{
    protected readonly StringWriter log = new StringWriter();

    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        RCC_CarControllerV3.leftNumber = RCC_CarControllerV3.rightNumber = RCC_UIDashboardButton.num = 0;
        Time.timeScale = 1;
        Console.SetOut(log);
        ExampleHost.Start();
    }

    protected static string Do(params string[] commands) => commands.Select(ExampleHost.Do).Last();

    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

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

    [Fact]
    public void FirstLaunchGrantsCoinsAndLevelOne()
    {
        Do("wait 0.1");
        Assert.Equal(2500, PlayerPrefs.GetInt("CoinsEarned"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelInfo"));
        Assert.Contains("Ads: scene ad 1 asked for", log.ToString());
    }
}
