using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the start does, from the first scene, with fresh PlayerPrefs, and
/// drives it with the start's own typed commands.
/// </summary>
public abstract class GameTest
{
    static GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "skate-tests-playerprefs.txt"));
        Scenes.Register();
    }

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        XPSettings.currentBike = "UVX";
        XPSettings.CurrentLevelToLoad = XPSettings.sceneMenuMain;
        XPInfoScreen.rewardVidWaitCount = 0;
        XPNewAds.timesShown = 0;
        Engine.LoadScene(Scenes.First, true);
    }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Commands.Execute(line);
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static string Label(string name) => Find<UnityEngine.UI.Text>(name).text;

    /// <summary>Runs frames in real time until the condition holds, for the game's waits on the wall clock.</summary>
    protected static void Until(Func<bool> condition, double realSeconds = 10)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!condition() && clock.Elapsed.TotalSeconds < realSeconds) Run("sleep 0.1");
        Assert.True(condition(), "the game never got there");
    }

    /// <summary>From the first scene through the gear menu's Select and the course menu's Play, to a started run.</summary>
    protected static void PlayCourse(int nextInCourseMenu = 0)
    {
        Run("wait 2.5", "click MenuButton", "wait 1.2");
        for (int i = 0; i < nextInCourseMenu; i++) Run("click Next");
        Run("wait 0.1", "click MenuButton", "wait 1.2");
        if (GameObject.Find("Start")) Run("click Start");
        Run("wait 0.5");
    }
}
