/*
 * Drives the menu scene through its buttons and keys, then checks the fade, when each scene loads,
 * quitting, the logged page opening and the machine text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static float Fade() => UnityEngine.Object.FindObjectsOfType<NeoFader>()[0].image.color.a;

    [Fact]
    public void PlayFadesToBlackThenLoadsMainWithEnabler()
    {
        Play.Start("menu");
        Play.Do("wait 1.5", "button Play", "wait 0.25");
        // Play starts a fade: the fader alpha is near 0.5 at 0.25 s after the click, and main
        // loads between 0.45 and 0.55 s.
        Assert.InRange(Fade(), 0.4f, 0.6f);
        Play.Do("wait 0.2");
        Assert.Null(GameObject.Find("Player"));
        Play.Do("wait 0.1");
        Assert.NotNull(GameObject.Find("Player"));
        Assert.NotNull(GameObject.Find("Sign Switch"));
        Assert.Null(GameObject.Find("Menu"));
    }

    [Fact]
    public void BenchmarkLoadsTheBenchmarkHalfASecondLater()
    {
        Play.Start("menu");
        Play.Do("button Benchmark", "wait 0.4");
        // Benchmark waits before loading: the menu is still there at 0.4 s, and the benchmark
        // scene is up by 0.6 s.
        Assert.NotNull(GameObject.Find("Menu"));
        Play.Do("wait 0.2");
        Assert.NotNull(GameObject.Find("Counter"));
        Assert.Null(GameObject.Find("Menu"));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Play.Start("menu");
        Play.Do("button Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheKeyLoadsTheSceneOnlyAfterReadyTime()
    {
        Play.Start("menu");
        Play.Do("wait 1", "press Return", "wait 1.5");
        // Return at 1 s is ignored, since no Player exists by 2.5 s; Return at 3.5 s loads main
        // between 0.9 and 1.1 s later.
        Assert.Null(GameObject.Find("Player"));
        Play.Do("wait 1", "press Return", "wait 0.9");
        Assert.Null(GameObject.Find("Player"));
        Play.Do("wait 0.2");
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void TheURLKeyOpensItsPageAndSurvivesASceneLoad()
    {
        Play.Start("menu");
        Play.Do("press U");
        Assert.Single(Engine.log.FindAll(l => l == "OpenURL: https://example.org/feedback"));
        // U still logs its page after Play loads main, so its handler outlives the scene change.
        Play.Do("button Play", "wait 1", "press U");
        Assert.NotNull(GameObject.Find("Player"));
        Assert.Equal(2, Engine.log.FindAll(l => l == "OpenURL: https://example.org/feedback").Count);
    }

    [Fact]
    public void SystemInfoShowsThisMachine()
    {
        Play.Start("menu");
        Play.Do("wait 0.1");
        string text = Play.Get<Text>("SystemInfo").text;
        Assert.StartsWith("CPU: " + Environment.ProcessorCount + "x " + SystemInfo.processorType + ", GPU: ", text);
    }
}
