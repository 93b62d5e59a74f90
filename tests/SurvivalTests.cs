/*
 * These tests check the survival loop through the shared globalVars: the day/night switch,
 * satiety, health, energy and stamina, sleeping, food, hints, pausing and death. Most start
 * through StartMain, so they begin with the splash dismissed about 6.6 s into the game. Values
 * such as satiety and energy have already changed from their start by then. Assertions compare
 * stats with the UI bars and texts that should follow them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

/// <summary>Day and night, hunger, health, energy, sleep, food, hints, pause and death.</summary>
public class SurvivalTests
{
    static playerStats PS => globalVars.PS;
    static string Label(string name) => Play.Get<Text>(name).text;
    /// <summary>
    /// This counts scene objects by exact name, so spawned copies are counted under their "(Clone)"
    /// names.
    /// </summary>
    static int Count(string name) => new List<GameObject>(Object.FindObjectsOfType<GameObject>()).FindAll(g => g.name == name).Count;

    /// <summary>
    /// Each jump costs energy, so a number of jumps is used to drain energy to a known level.
    /// </summary>
    static void Jump(int times)
    {
        for (int i = 0; i < times; i++) Play.Do("press Space");
    }

    [Fact]
    public void NightFallsAndDayComesWithTheirMessages()
    {
        Play.StartMain();
        // Alpha5 switches between day and night. Night turns off the sun and skybox, sets fog to
        // 40, plays the night track at volume 1 and cuts reflection distance to 10.
        Play.Do("press Alpha5", "wait 0.2");
        dayNightCycle dnc = globalVars.DNC;
        Assert.False(dnc.isDay);
        Assert.False(Engine.Named("Sun").activeSelf);
        Assert.Null(RenderSettings.skybox);
        Assert.Equal(40, RenderSettings.fogEndDistance);
        Assert.Equal(dnc.ambientNightColor, RenderSettings.ambientLight);
        Assert.Equal("lights off", globalVars.hitAS.lastPlayed.name);
        AudioSource music = Play.Get<AudioSource>("Music");
        Assert.Equal(("night track 1", 1f), (music.lastPlayed.name, music.volume));
        Assert.Equal(Play.Get<particleColor>("Dust Particles").nightColor, Play.Get<particleColor>("Dust Particles").mat.color);
        PostProcessingProfile ultra = Play.Get<setGraphics>("Camera").ultraProfile;
        Assert.Equal(10, ultra.screenSpaceReflection.settings.reflection.maxDistance);

        // The return to day sets the day counter, a quieter day track, reflection distance 85 and
        // a spawn count of 4.
        Play.Do("press Alpha5", "wait 0.2");
        Assert.True(dnc.isDay);
        Assert.Equal("Day 1", Label("DayCounter"));
        Assert.Equal(("day track 2", 0.1f), (music.lastPlayed.name, music.volume));
        Assert.Equal(85, ultra.screenSpaceReflection.settings.reflection.maxDistance);
        Assert.Same(dnc.skyboxMaterial, RenderSettings.skybox);
        Assert.Equal(4, globalVars.SS.spawnCount);
        Play.Do("wait 4");
        // Staff arrive over time: one after 4 s, three after 10 s.
        Assert.Equal(1, Count("Staff(Clone)"));
        Play.Do("wait 6");
        Assert.Equal(3, Count("Staff(Clone)"));
    }

    [Fact]
    public void HungerTicksHealTheBarsFollowAndStarvingKills()
    {
        Play.StartMain();
        Assert.Equal(99, PS.sat);
        globalVars.PHP.Damage(50, " because of a test.");
        Play.Do("wait 2");
        // Satiety has dropped to 98 by now. The expected HP encodes healing of satiety / 20 per
        // tick: 50 + 98 / 20 = 54.9.
        Assert.Equal(98 / 20f + 50, PS.HP, 3);
        // Bars are 4 units wide per point, so satiety 98 gives 392.
        Assert.Equal(PS.HP * 4, PS.HPBar.sizeDelta.x, 3);
        Assert.Equal(98 * 4, PS.satBar.sizeDelta.x);
        // At HP 54.9 the expected density is 1.5 − 54.9 · 0.015 ≈ 0.677.
        Assert.Equal(1.5f - PS.HP * 0.015f, PS.lowHealthEffect.Density, 4);
        PS.sat = 1;
        Play.Do("wait 9");
        // With satiety set to 1, starvation must kill within 9 s.
        Assert.Equal("You died on day 0 because you starved.", Label("Score"));
        Play.Do("wait 8");
        // The later wait checks that death is run only once.
        Assert.Single(Engine.log.FindAll(l => l == "die called"));
    }

    [Fact]
    public void DeathUnpausesShowsTheScreenAndMenuGoesBack()
    {
        Play.Start("main");
        Play.Do("wait 0.1", "press Escape", "wait 0.05");
        Assert.True(globalVars.isPaused);
        // Alpha4 kills the player while paused. Death must restore time to 1 and remove both the
        // player controller and the pause menu component.
        Play.Do("press Alpha4");
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(Object.FindObjectsOfType<FirstPersonController>());
        Assert.Null(GameObject.Find("GameManager").GetComponent<pauseMenu>());
        // The death screen is still absent at 1 s after death and the score is shown by 1.2 s.
        Play.Do("wait 0.9");
        Assert.Null(GameObject.Find("DeathScreen"));
        Play.Do("wait 0.2");
        Assert.Equal("You died on day 0 because you used a dev command lol. go kill ursefl", Label("Score"));
        Play.Do("wait 1");
        Assert.Equal(0, Object.FindObjectsOfType<NeoFader>()[0].image.color.a);
        Assert.Equal("clicked Menu", Play.Do("button Menu"));
        Assert.NotNull(GameObject.Find("Menu"));
    }

    [Fact]
    public void DamageHurtsUntilDeath()
    {
        Play.StartMain();
        // Walking into Broken Wire for 1.2 s must play the damage animation and leave HP between
        // 80 and 95. The two HP values must agree.
        Play.Do("face Broken Wire", "hold W", "wait 1.2", "release W");
        PlayerHP php = globalVars.PHP;
        Assert.Equal("playerDamageFX", php.anim.state);
        Assert.Equal(php.HP, PS.HP);
        Assert.InRange(php.HP, 80, 95);
        // The damage keeps going after the player stops, until HP reaches zero.
        Play.Do("wait 12");
        Assert.True(php.HP <= 0);
        Assert.Equal("You died on day 0 because you got electrocuted.", Label("Score"));
    }

    [Fact]
    public void JumpingAndSprintingCostEnergyAndStamina()
    {
        Play.StartMain();
        // Energy has fallen from full to 99.85 during the splash.
        Assert.Equal(99.85f, PS.energy, 4);
        sprintTimer st = Play.Get<sprintTimer>("Player");
        Play.Do("hold LeftShift", "wait 1");
        // Both readings, stamina 9 and bar width 360, match a bar 40 units wide per stamina point.
        Assert.Equal(9, st.currentEnergy, 1);
        Assert.Equal(360, st.bar.sizeDelta.x, 0);
        // One second of sprinting costs 0.05 energy.
        Assert.Equal(99.85f - 0.05f, PS.energy, 2);
        Play.Do("wait 9.5");
        // After 10.5 s of sprinting the run speed drops to 4. It stays there 2 s after Shift is
        // released and is back at 9 by 3.5 s.
        Assert.Equal(4, globalVars.FPC.m_RunSpeed);
        Play.Do("release LeftShift", "wait 2");
        Assert.Equal(4, globalVars.FPC.m_RunSpeed);
        Play.Do("wait 1.5");
        Assert.Equal(9, globalVars.FPC.m_RunSpeed);
        // The multiplier scales the run speed: 9 · 2 = 18.
        st.multiplier = 2;
        Play.Do("hold LeftShift", "wait 0.1");
        Assert.Equal(18, globalVars.FPC.m_RunSpeed);
    }

    [Fact]
    public void SprintingOnNoEnergyKills()
    {
        Play.Start("main");
        // 666 jumps leave energy within 0.2 of zero. Sprinting then kills with the fell-asleep
        // cause.
        Jump(666);
        Assert.InRange(PS.energy, 0, 0.2f);
        Play.Do("hold LeftShift", "wait 3");
        Assert.Equal("You died on day 0 because you fell asleep in an unsafe place.", Label("Score"));
    }

    [Fact]
    public void SleepingRefillsEnergyOnlyWhenTired()
    {
        Play.StartMain();
        Play.Do("face Bed", "press E");
        // The bed refuses while energy is high. 340 jumps bring energy below 50 so that sleep is
        // allowed.
        Assert.Equal("I'm not tired at all. I can't sleep now.", Label("InfoText"));
        Jump(340);
        Assert.True(PS.energy < 50);
        Play.Do("face Bed", "press E");
        Assert.False(globalVars.FPC.enabled);
        // Sleep disables the controller and runs time at 30× until energy refills near 100.
        Assert.Equal(30, Time.timeScale);
        Play.Do("wait 4.9");
        Assert.Equal(1, Time.timeScale);
        Assert.True(globalVars.FPC.enabled);
        Assert.InRange(PS.energy, 99.6f, 100);
    }

    [Fact]
    public void FoodFromTheWorldAndFromTheStore()
    {
        Play.StartMain();
        // The apple raises satiety to 100 and is removed.
        Play.Do("face Apple", "press E");
        Assert.Equal(100, PS.sat);
        Assert.Null(GameObject.Find("Apple"));

        // Opening the store hides the canvas, disables the controller and marks the player as in a
        // UI.
        Play.Do("face FoodStore", "press E", "wait 0.2");
        Assert.False(globalVars.canvas.activeSelf);
        Assert.False(globalVars.FPC.enabled);
        Assert.True(globalVars.isInUI);
        string food = Label("FoodText");
        Assert.Contains(food, new[] { "Bread", "Soup" });
        // Two presses leave exactly one clone, so the second press finds the store already empty.
        // The item drops 2 units above FoodDropPoint.
        Play.Do("press G", "press G");
        Assert.Equal("Empty", Label("FoodText"));
        Assert.Equal(1, Count(food + "(Clone)"));
        Vector3 drop = GameObject.Find("FoodDropPoint").transform.position;
        Assert.Equal(drop + Vector3.up * 2, GameObject.Find(food + "(Clone)").transform.position);
        // Time runs 20× faster so the store restocks within the 30 s wait.
        Time.timeScale = 20;
        Play.Do("wait 30");
        Assert.NotEqual("Empty", Label("FoodText"));
        // E closes the store and undoes each UI change made on opening.
        Play.Do("press E");
        Assert.True(globalVars.canvas.activeSelf);
        Assert.Null(GameObject.Find("FoodStoreMenu"));
        Assert.True(globalVars.FPC.enabled);
        Assert.False(globalVars.isInUI);
    }

    [Fact]
    public void HintsShowForTheirTimeAndTheTextSetting()
    {
        Play.Start("main");
        // Text setting 3 gives a stay multiplier of 0.85.
        Play.Do("pref text 3", "wait 0.1", "face Crate", "press F");
        infotext it = globalVars.ITS;
        Assert.Equal(0.85f, it.stayMultiplier);
        Assert.Equal("Nothing to grab here.", Label("InfoText"));
        Animation bg = it.BG.GetComponent<Animation>();
        Assert.Equal("IT-show", bg.clip);
        // At 0.9 s the hide animation has begun but the text is still shown. By 1.1 s it is
        // cleared to a single space.
        Play.Do("wait 0.9");
        Assert.Equal("IT-hide", bg.clip);
        Assert.Equal("Nothing to grab here.", Label("InfoText"));
        Play.Do("wait 0.2");
        Assert.Equal(" ", Label("InfoText"));

        AudioClip ping = new AudioClip("ping");
        // The test expects nothing shown at 0.4 s. By 0.6 s the box is blocked and the ping has
        // played, and it is unblocked again 1.1 s later.
        it.Show(0.5f, "Watch out.", 1, true, true, ping);
        Play.Do("wait 0.4");
        Assert.Equal(" ", Label("InfoText"));
        Play.Do("wait 0.2");
        Assert.True(it.blocked);
        Assert.Equal(ping, it.audioSrc.lastPlayed);
        Play.Do("wait 1.1");
        Assert.False(it.blocked);
    }

    [Fact]
    public void PauseResumeAndTheirKeys()
    {
        Play.Start("main");
        Play.Do("wait 0.1", "press Escape", "wait 0.05");
        // Pausing slows time to 0.1, shows the pause menu and disables the controller. Escape
        // again undoes all three.
        Assert.Equal(0.1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("PauseMenu"));
        Assert.False(globalVars.FPC.enabled);
        Play.Do("press Escape", "wait 0.05");
        Assert.Equal(1, Time.timeScale);
        Assert.True(globalVars.FPC.enabled);

        Play.Do("press Escape", "wait 0.05", "button Resume");
        Assert.Null(GameObject.Find("PauseMenu"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(globalVars.FPC.enabled);
        // Outside the pause menu Space only jumps. The crate gives its message and no main menu
        // opens.
        Play.Do("face Crate", "press E", "press Space", "wait 0.6");
        Assert.Equal("Nothing to do here.", Label("InfoText"));
        Assert.Null(GameObject.Find("Menu"));
        Play.Do("press Escape", "wait 0.05");
        Assert.NotNull(GameObject.Find("PauseMenu"));
        Play.Do("button Resume");
        Assert.Equal(1, Time.timeScale);
        // In the pause menu LeftShift quits, and Space (below) opens the main menu.
        Play.Do("press Escape", "wait 0.05", "press LeftShift", "wait 0.6");
        Assert.True(Engine.quit);

        Play.Start("main");
        Play.Do("wait 0.1", "press Escape", "wait 0.05", "press Space", "wait 0.6");
        Assert.NotNull(GameObject.Find("Menu"));

        Play.Start("main");
        // While in the trolley, Escape does not pause.
        Play.Do("wait 0.1", "face Trolley", "press E", "wait 1.1", "press Escape", "wait 0.05");
        Assert.True(globalVars.isInVehicle);
        Assert.False(globalVars.isPaused);
    }
}
