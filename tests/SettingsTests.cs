/*
 * These tests check graphics quality, developer keys, object scripts and vehicle helpers by
 * restarting a scene, typing commands through Play and then reading component state. Each test
 * starts its own scene. Later steps inside a test build on the state left by earlier commands, so
 * their order matters.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Graphics settings, developer keys, scripted object actions and the vehicle helpers.</summary>
public class SettingsTests
{
    static GameObject Named(string name) => Engine.Named(name);

    [Fact]
    public void QualityPicksTheProfileAndEffectsAndKeysToggleThem()
    {
        // The three arrays are read by the same index. Levels 2 and 3 share the High profile but
        // differ in effects. The effect flags are in the order depth of field, antialiasing, HBAO.
        int[] levels = { 1, 2, 3, 4 };
        string[] profiles = { "Low", "High", "High", "Ultra" };
        bool[][] effects = { new[] { false, false, false }, new[] { false, false, true }, new[] { true, true, true }, new[] { true, true, true } };
        for (int i = 0; i < levels.Length; i++)
        {
            // The scene restarts for each level, so every level is checked from a fresh start.
            Play.Start("main");
            Play.Do("quality " + levels[i], "wait 0.3");
            GameObject cam = Named("Camera");
            Assert.Equal(profiles[i], cam.GetComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>().profile.name);
            Assert.Equal(effects[i], new[] { cam.GetComponent<DepthOfFieldScatter>().enabled, cam.GetComponent<AntialiasingAsPostEffect>().enabled, cam.GetComponent<HBAO_Integrated>().enabled });
        }
        // These keys run after the loop, so they act on the level 4 setup. J flips the target
        // frame rate between 60 and 300.
        Play.Do("press P");
        Assert.False(Named("Camera").GetComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>().enabled);
        Assert.Equal(60, Application.targetFrameRate);
        Play.Do("press J");
        Assert.Equal(300, Application.targetFrameRate);
        Play.Do("press J");
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void DeveloperKeys()
    {
        Play.Start("main");
        // Alpha1 sets HP to 1,000,000. Alpha2 spawns a Staff copy at (0, 1.5, -10). Alpha6 reports
        // one staff, and Alpha3 removes only the copy.
        Play.Do("wait 0.1", "press Alpha1");
        Assert.Equal(1000000, globalVars.PHP.HP);
        Play.Do("press Alpha2");
        GameObject copy = GameObject.Find("Staff(Clone)");
        Assert.Equal(new Vector3(0, 1.5f, -10), copy.transform.position);
        Play.Do("press Alpha6");
        Assert.Equal("Staff count: 1 Player world coordinates: X = 0 Z = 0", Play.Get<Text>("InfoText").text);
        Play.Do("press Alpha3");
        Assert.Null(GameObject.Find("Staff(Clone)"));
        Assert.NotNull(GameObject.Find("Staff"));
        Play.Do("press Alpha7");
        Assert.True(Named("DebugCamera").activeSelf);
        // Alpha8 spawns a Cart. Half a second later its height must lie between 18 and 19.5.
        Play.Do("press Alpha8", "wait 0.5");
        Transform cart = GameObject.Find("Cart(Clone)").transform;
        Assert.InRange(cart.position.y, 18, 19.5f);
    }

    [Fact]
    public void NoclipOnlyWithDebug()
    {
        Play.Start("main");
        // V does nothing while debug is off. With debug on, V toggles zero gravity and ignored
        // collisions between layers 0 and 2, then restores both.
        Play.Get<debugMove>("Player").debug = false;
        Play.Do("wait 0.1", "press V");
        Assert.Equal(-9.81f, Physics.gravity.y);
        Play.Get<debugMove>("Player").debug = true;
        Play.Do("press V");
        Assert.Equal(Vector3.zero, Physics.gravity);
        Assert.True(Physics.GetIgnoreLayerCollision(0, 2));
        Assert.Equal("Noclip activated.", Play.Get<Text>("InfoText").text);
        Play.Do("press V");
        Assert.Equal(-9.81f, Physics.gravity.y);
        Assert.False(Physics.GetIgnoreLayerCollision(0, 2));
        Assert.Equal("Noclip deactivated.", Play.Get<Text>("InfoText").text);
    }

    [Fact]
    public void ScriptedObjectActions()
    {
        // The enabler scene runs its scripts at start. Some objects are hidden, reparented or
        // moved, and Plant gets a random x and y scale inside the ranges checked while z stays 1.
        Play.Start("enabler");
        Play.Do("wait 0.1");
        Assert.False(Named("Poster").activeSelf);
        Assert.False(Named("Sale Light").activeSelf);
        Assert.Equal("Display Shelf", Named("Vase").transform.parent.name);
        Assert.Equal("Locked Holder", Named("Clock").transform.parent.name);
        Assert.Equal(new Vector3(1, 1.2f, 7), Named("Price Tag").transform.position);
        Vector3 scale = Named("Plant").transform.localScale;
        Assert.InRange(scale.x, 0.75f, 1.25f);
        Assert.InRange(scale.y, 0.6f, 1.5f);
        Assert.Equal(1, scale.z);

        // T toggles Sign each press. Y destroys Old Crate and also removes its own actionOnKey
        // component.
        Play.Do("press T");
        Assert.False(Named("Sign").activeSelf);
        Play.Do("press T");
        Assert.True(Named("Sign").activeSelf);
        Play.Do("press Y");
        Assert.Null(Named("Old Crate"));
        Assert.Null(Named("Crate Remover").GetComponent<actionOnKey>());

        Assert.False(Named("Banner").activeSelf);
        // The waits add up to 0.1 + 4.9 = 5 s. By then Banner is on and the timer component has
        // removed itself.
        Play.Do("wait 4.9");
        Assert.True(Named("Banner").activeSelf);
        Assert.Null(Named("Banner Timer").GetComponent<activateAfterLevelTime>());
    }

    [Fact]
    public void VehicleHelpersSteerBoostAndPickGround()
    {
        Play.Start("main");
        GameObject vehicle = Named("Vehicle");
        Rigidbody body = vehicle.GetComponent<Rigidbody>();
        VehicleController vc = vehicle.GetComponent<VehicleController>();
        Play.Do("wait 1");
        // Steer input must already be -50 one second in.
        Assert.Equal(-50, vc.steerInput, 0);
        // Holding N for one second gives a forward speed of 10.
        Play.Do("hold N", "wait 1", "release N");
        Assert.Equal(10, Vector3.Dot(body.velocity, vehicle.transform.forward), 0);

        VehicleNitro nitro = vehicle.GetComponent<VehicleNitro>();
        nitro.mode = VehicleNitro.Mode.Impulse;
        Play.Do("press N");
        Assert.Equal(20, Vector3.Dot(body.velocity, vehicle.transform.forward), 0);
        // In Impulse mode one press gives 20. Five more presses must end at 50, not the 20 + 5·10
        // = 70 that steady steps would give.
        for (int i = 0; i < 5; i++) Play.Do("press N");
        Assert.Equal(50, Vector3.Dot(body.velocity, vehicle.transform.forward), 0);
        // R must give an upward speed between 5 and 6.
        Play.Do("press R");
        Assert.InRange(body.velocity.y, 5, 6);

        GroundMaterialManager gm = Play.Get<GroundMaterialManager>("GroundMaterials");
        // GetGroundMaterial returns the entry whose physicMaterial matches, and null for a
        // material not in the list.
        Assert.Same(gm.groundMaterials[1], gm.GetGroundMaterial(gm.groundMaterials[1].physicMaterial));
        Assert.Null(gm.GetGroundMaterial(new PhysicMaterial()));
    }
}
