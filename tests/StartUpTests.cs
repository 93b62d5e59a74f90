/*
 * The start-up order is checked. After 0.05 s the global player and info-text references are
 * filled and the fader is fully opaque. By 1.35 s it is clear. At 6.55 s the splash shows with
 * time slowed to 0.01. Space restores normal time and removes the splash.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class StartUpTests
{
    [Fact]
    public void GlobalsAreFilledFirstThenTheFadeAndTheSplashRun()
    {
        Play.Start("main");
        NeoFader fader = Object.FindObjectsOfType<NeoFader>()[0];
        Play.Do("wait 0.05");
        Assert.Same(GameObject.Find("Player").GetComponent<FirstPersonController>(), globalVars.FPC);
        Assert.Same(GameObject.Find("GameManager").GetComponent<infotext>(), globalVars.ITS);
        Assert.Equal(1, fader.image.color.a);
        Play.Do("wait 1.3");
        Assert.Equal(0, fader.image.color.a);
        Play.Do("wait 5.2");
        Assert.NotNull(GameObject.Find("SplashText"));
        // The splash has stopped time here, at 0.05 + 1.3 + 5.2 = 6.55 s.
        Assert.Equal(0.01f, Time.timeScale);
        Play.Do("press Space");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("SplashText"));
    }
}
