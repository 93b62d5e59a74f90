/*
 * Plays the main scene with Play's scripted waits, facing, key and mouse presses, then reads scene
 * objects, UI texts and the globalVars shared state to check each gameplay script.
 * Random.InitState fixes the seed where a roll decides the outcome, and a null from Named is taken
 * to mean the object was destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Interacting, picking up, the inventory, carrying, hiding, melee, lamps, trolleys and physics helpers.</summary>
public class ObjectTests
{
    static string Label(string name) => Play.Get<Text>(name).text;
    /// <summary>
    /// Engine.Named is used where an object may be inactive, since the tests read activeSelf false
    /// through it.
    /// </summary>
    static GameObject Named(string name) => Engine.Named(name);

    [Fact]
    public void InteractingRunsEachActionAndTellsWhenThereIsNothing()
    {
        Play.Start("main");
        // Each E on the toggle button flips Shelf Light: it is off after the first press and on
        // after the second.
        Play.Do("wait 0.1", "face ToggleButton", "press E");
        Assert.False(Named("Shelf Light").activeSelf);
        Play.Do("press E");
        Assert.True(Named("Shelf Light").activeSelf);
        // Two presses on the once-button leave Secret Door shown and tagged Pressed, so the button
        // acts a single time.
        Play.Do("face OnceButton", "press E", "press E");
        Assert.True(Named("Secret Door").activeSelf);
        Assert.True(MultiTagsHelperMethods.HasTag(Named("Secret Door"), "Pressed"));
        Play.Do("face HideBox", "press E");
        Assert.False(Named("HideBox").GetComponent<MeshRenderer>().enabled);
        Play.Do("press E");
        Assert.Equal("Nothing to do here.", Label("InfoText"));
        Play.Do("face DisableButton", "press E", "face DestroyBox", "press E");
        Assert.False(Named("Sign Board").activeSelf);
        Assert.Null(Named("DestroyBox"));
        Play.Do("face Crate", "press X");
        Assert.Equal("Crate", Label("InfoText"));
        // After Escape, the E press no longer toggles the light, which the second press above left
        // on.
        Play.Do("press Escape", "wait 0.05", "face ToggleButton", "press E");
        Assert.True(Named("Shelf Light").activeSelf);
    }

    [Fact]
    public void PickupsFillTheInventoryWhichSelectsDropsAndEats()
    {
        Play.Start("main");
        inventory inv = Play.Get<inventory>("Inventory");
        Play.Do("wait 0.1", "face KeyPickup", "press F", "face ApplePickup", "press F");
        Assert.Equal(new[] { "key", "apple", "" }, inv.slots);
        Assert.Null(Named("KeyPickup"));
        // The key pickup is destroyed, but the apple pickup stays in the scene, hidden and without
        // its Interactive tag.
        Assert.False(Named("ApplePickup").GetComponent<MeshRenderer>().enabled);
        Assert.False(MultiTagsHelperMethods.HasTag(Named("ApplePickup"), "Interactive"));
        Assert.Equal(("key", "apple"), (Play.Get<Image>("Slot (1)").sprite.name, Play.Get<Image>("Slot (2)").sprite.name));
        Assert.Equal("KEY", Label("ItemLabel"));
        // The second F finds all three slots full, so the spare key pickup is left in the scene.
        Play.Do("face SpareKeyPickup", "press F", "press F");
        Assert.Equal(new[] { "key", "apple", "key" }, inv.slots);
        Assert.Equal("key", Play.Get<Image>("Slot (3)").sprite.name);
        Assert.NotNull(Named("SpareKeyPickup"));

        Play.Do("press Alpha2");
        // Slot 2 sits at x 612 and slot 1 at 563.5, which are 48.5 apart; scrolling by 1 steps
        // back to slot 1 and hides the held apple.
        Assert.Equal(("APPLE", 612f), (Label("ItemLabel"), inv.selector.localPosition.x));
        Assert.True(Named("apple").activeSelf);
        Play.Do("scroll 1");
        Assert.Equal(("KEY", 563.5f), (Label("ItemLabel"), inv.selector.localPosition.x));
        Assert.False(Named("apple").activeSelf);
        // Q drops the selected key: its slot empties and shows the empty sprite, and a key copy
        // appears at the inventory's position.
        Play.Do("press Q");
        Assert.Equal(new[] { "", "apple", "key" }, inv.slots);
        Assert.Equal(inv.transform.position, GameObject.Find("key(Clone)").transform.position);
        Assert.Equal("empty", Play.Get<Image>("Slot (1)").sprite.name);
        // Mouse0 with the apple selected eats it, which sets saturation to 100 and frees its slot.
        Play.Do("press Alpha2", "press Mouse0");
        Assert.Equal(100, globalVars.PS.sat);
        Assert.Equal(new[] { "", "", "key" }, inv.slots);
        Play.Do("press Alpha1", "press Q");
        Assert.Equal(new[] { "", "", "key" }, inv.slots);
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("Exception"));

        Play.Do("face Note", "press F", "face Crate", "press F");
        // F on the note strips its invPickup, and F on the crate finds nothing to grab.
        Assert.Null(Named("Note").GetComponent<invPickup>());
        Assert.Equal("Nothing to grab here.", Label("InfoText"));
        Play.Do("face FoodStore", "press E", "face ApplePickup", "press F");
        Assert.Equal(new[] { "key", "", "key" }, inv.slots);
    }

    [Fact]
    public void CarryingDropsWhereFreeAndThrowsAlongTheView()
    {
        Play.Start("main");
        Play.Do("wait 0.1", "face Chair", "press Mouse1");
        GameObject chair = Named("Chair");
        Rigidbody body = chair.GetComponent<Rigidbody>();
        // Grabbing makes the chair kinematic and a trigger, holds it at local (0, 0, 2), costs 0.2
        // energy and adds collisionSounds.
        Assert.True(globalVars.isHolding);
        Assert.True(body.isKinematic);
        Assert.Equal(new Vector3(0, 0, 2), chair.transform.localPosition);
        Assert.True(chair.GetComponent<Collider>().isTrigger);
        Assert.Equal(99.8f, globalVars.PS.energy, 3);
        Assert.NotNull(chair.GetComponent<collisionSounds>());
        Assert.NotNull(Named("PortableLamp").GetComponent<Rigidbody>());

        Play.Do("face Crate", "wait 0.1", "press Mouse1");
        // Dropping while facing the crate fails: the chair stays held and the error sound plays.
        Assert.True(globalVars.isHolding);
        Assert.Equal("error", globalVars.MOS.AS.lastPlayed.name);
        Play.Do("face Bed", "wait 0.1", "press Mouse1", "wait 1.5");
        // Dropped toward the bed, the chair ends up dynamic with mass 5 and solid, resting at y
        // 0.25 after playing its hit sound.
        Assert.False(globalVars.isHolding);
        Assert.Equal((false, 5f), (body.isKinematic, body.mass));
        Assert.False(chair.GetComponent<Collider>().isTrigger);
        Assert.Equal(0.25f, chair.transform.position.y, 2);
        Assert.Equal("hit", chair.GetComponent<AudioSource>().lastPlayed.name);

        Play.Do("face Chair", "wait 0.4", "press Mouse1", "face Shelf Light", "wait 0.1", "press Mouse2", "wait 0.05");
        Vector3 view = globalVars.PCAM.transform.forward;
        // The throw speed along the view is 5000 / 0.75 * 4 / 5 * 0.02, about 106.7, checked to
        // the nearest unit.
        Assert.Equal(5000 / 0.75f * 4 / 5 * 0.02f, Vector3.Dot(body.velocity, view), 0);
        Assert.Single(Named("PortableLamp").GetComponents<Rigidbody>());
    }

    [Fact]
    public void APoweredObjectLightsNearPowerWhileCarried()
    {
        Play.Start("main");
        Play.Do("wait 0.1", "face PortableLamp", "press Mouse1", "face Battery", "wait 0.1");
        // The carried lamp lights while facing the battery and goes dark when turned to the bed;
        // dropped by the battery it stays lit, then goes out within 1.1 s.
        Light light = Named("PortableLamp Light").GetComponent<Light>();
        Assert.True(light.enabled);
        Play.Do("face Bed", "wait 0.1");
        Assert.False(light.enabled);
        Play.Do("face Battery", "wait 0.1", "press Mouse1", "wait 0.1");
        Assert.False(globalVars.isHolding);
        Assert.True(light.enabled);
        Play.Do("wait 1.1");
        Assert.False(light.enabled);
    }

    [Fact]
    public void TheBrokenWireHurtsAStaffInsideUntilItIsGone()
    {
        Play.StartMain();
        // With IdlePoint on the broken wire, the staff ends up inside it: after 2.5 s its HP lies
        // between 5 and 25 with the hurt sound, and 3 s later it is destroyed.
        Named("IdlePoint").transform.position = Named("Broken Wire").transform.position;
        staffHP staff = Play.Get<staffHP>("Staff");
        Play.Do("wait 2.5");
        Assert.InRange(staff.HP, 5, 25);
        Assert.Equal("staff hurt", staff.AS.lastPlayed.name);
        Play.Do("wait 3");
        Assert.Null(Named("Staff"));
    }

    [Fact]
    public void HidingRollsItsChanceAndComesOut()
    {
        Play.StartMain();
        // Seed 1 fixes the hiding rolls, and the loop asserts that both outcomes occur within ten
        // tries.
        Random.InitState(1);
        Play.Do("face Debug Spawn A", "press H");
        Assert.False(Play.Get<hide>("Camera").hidden);
        hideObject wardrobe = Play.Get<hideObject>("Wardrobe");
        bool sawHidden = false, sawSeen = false;
        for (int i = 0; i < 10; i++)
        {
            Play.Do("face Wardrobe", "press H", "wait 0.4");
            // While inside, movement is off and the fader is fully opaque; AIPoint is active
            // exactly when the roll failed to hide.
            Assert.False(globalVars.FPC.enabled);
            Assert.Equal(1, globalVars.NF.image.color.a);
            Assert.Equal(!wardrobe.hidden, Named("AIPoint").activeSelf);
            sawHidden |= wardrobe.hidden;
            sawSeen |= !wardrobe.hidden;
            Play.Do("press H", "wait 0.4");
            Assert.True(globalVars.FPC.enabled && Named("AIPoint").activeSelf);
            Assert.Equal(0, globalVars.NF.image.color.a);
        }
        Assert.True(sawHidden && sawSeen);
    }

    [Fact]
    public void MeleeDamagesFurnitureOrStaffOncePerLock()
    {
        Play.StartMain();
        // Two quick clicks hit the cabinet only once, leaving HP 5; after the 1 s lock another hit
        // destroys it.
        Play.Do("face Cabinet", "press Mouse0", "press Mouse0", "wait 0.3");
        Assert.Equal(5, Play.Get<FurnitureHP>("Cabinet").HP);
        Play.Do("wait 1", "press Mouse0", "wait 0.3");
        Assert.Null(Named("Cabinet"));
        Play.Do("wait 1", "face Chair", "press Mouse0", "wait 0.3");
        Assert.Equal(95, Play.Get<portableStats>("Chair").HP);

        // With furniture damage off, hits still hurt the staff: two hits leave HP 10 and a third
        // destroys it.
        Play.Get<melee>("Camera").canDestroyFurniture = false;
        staffHP staff = Play.Get<staffHP>("Staff");
        for (int i = 0; i < 2; i++) Play.Do("wait 1", "face Staff", "press Mouse0", "wait 0.3");
        Assert.Equal((10, "staff hurt"), (staff.HP, staff.AS.lastPlayed.name));
        Play.Do("wait 1", "face Staff", "press Mouse0", "wait 0.3");
        Assert.Null(Named("Staff"));
    }

    [Fact]
    public void LampsLightWithPowerAndBreakFromTheirMenu()
    {
        Play.Start("main");
        Play.Do("wait 0.1", "face Lamp", "press E");
        powerCheckOnly pc = Play.Get<powerCheckOnly>("Lamp");
        Assert.True(pc.lamp.enabled);
        Assert.True(Named("Lamp Sparks").activeSelf);
        // E lights the lamp: its light, sparks, the emission keyword on a copied glass material,
        // and the lamp menu.
        Assert.True(pc.rend.material.IsKeywordEnabled("_EMISSION"));
        Assert.Equal("Lamp Glass(Clone)", pc.rend.material.name);
        Assert.True(Named("LampMenu").activeSelf);
        // G breaks the lamp: shade and light are destroyed, the broken marker shows, the menu
        // closes, and the description starts with the broken notice.
        Play.Do("press G");
        Assert.True(pc.broken);
        Assert.Null(Named("Lamp Shade"));
        Assert.Null(Named("Lamp Light"));
        Assert.True(Named("LampBroken").activeSelf);
        Assert.False(Named("LampMenu").activeSelf);
        Assert.StartsWith("The lamp is broken.", Named("Desc").GetComponent<Text>().text);
        // Once the lamp is broken, G no longer closes the reopened menu.
        Play.Do("face Lamp", "press E", "press G");
        Assert.True(Named("LampMenu").activeSelf);

        Play.Do("press E", "press L");
        Assert.True(Play.Get<Light>("Phone").enabled);
        Play.Do("press L");
        Assert.False(Play.Get<Light>("Phone").enabled);
    }

    [Fact]
    public void TrolleysAreRiddenOrTurnedUpright()
    {
        Play.Start("main");
        Play.Do("wait 0.1", "face Trolley", "press E");
        Transform player = globalVars.PLY.transform;
        trolleyController trolley = Play.Get<trolleyController>("Trolley");
        // E mounts the trolley: the player is parented to it at dropPos, and the player's own
        // controllers give way to the trolley's; isInVehicle turns true only after about 1 s.
        Assert.Equal(trolley.transform, player.parent);
        Assert.Equal(trolley.dropPos.position, player.position);
        Assert.False(globalVars.FPC.enabled || globalVars.CC.enabled);
        Assert.True(trolley.CC.enabled && trolley.CUC.enabled);
        Assert.False(globalVars.isInVehicle);
        Play.Do("wait 1.1");
        Assert.True(globalVars.isInVehicle);
        Play.Do("wait 2");
        // Riding costs 0.33 energy per second, so 100 - 0.66 = 99.34 after 2 s.
        Assert.Equal(100 - 0.33f * 2, globalVars.PS.energy, 3);
        Play.Do("press E");
        Assert.Null(player.parent);
        Assert.True(globalVars.FPC.enabled && globalVars.CC.enabled);
        Assert.False(trolley.CC.enabled || globalVars.isInVehicle);

        // E on the flipped trolley sets its z rotation to 0 without mounting it.
        Play.Do("face FlippedTrolley", "press E");
        Assert.Equal(0, Named("FlippedTrolley").transform.eulerAngles.z, 3);
        Assert.Null(player.parent);
    }

    [Fact]
    public void ACartIsSpawnedWhenTheRollIsUnderTheChance()
    {
        Play.Start("main");
        // With seed 0 the roll misses and no cart spawns; with chance 100, the restarted scene
        // spawns one at the offset's z within 0.05 s.
        Random.InitState(0);
        cartSpawn cs = Play.Get<cartSpawn>("GameManager");
        Play.Do("wait 0.1");
        Assert.Null(GameObject.Find("Cart(Clone)"));
        Play.Start("main");
        Play.Get<cartSpawn>("GameManager").chance = 100;
        Play.Do("wait 0.05");
        Assert.Equal(cs.offset.z, GameObject.Find("Cart(Clone)").transform.position.z, 3);
    }

    [Fact]
    public void PhysicsHelpersThrowGiveBodiesRemoveThemAndSound()
    {
        Play.Start("main");
        // Control with Mouse0 throws a ball at speed 6 along the view and plays the Punch clip.
        Play.Do("wait 0.1", "hold LeftControl", "press Mouse0", "release LeftControl", "wait 0.05");
        Rigidbody ball = GameObject.Find("Ball(Clone)").GetComponent<Rigidbody>();
        Assert.Equal(6, Vector3.Dot(ball.velocity, globalVars.PCAM.transform.forward), 1);
        Assert.Equal("Punch", Play.Get<Animation>("Hands").clip);

        // Walking the held chair into PhysicsZone for 1.2 s adds no second Rigidbody and keeps the
        // chair held at (0, 0, 2).
        Play.Do("face Chair", "press Mouse1", "face PhysicsZone", "hold W", "wait 1.2", "release W");
        Assert.Single(Named("Chair").GetComponents<Rigidbody>());
        Assert.True(globalVars.isHolding);
        Assert.Equal(new Vector3(0, 0, 2), Named("Chair").transform.localPosition);

        AudioSource thud = Play.Get<AudioSource>("Falling Box");
        // The falling box lands at y 0.25 with the thud sound, and 4.5 s later its Rigidbody is
        // removed.
        Assert.Equal("thud", thud.lastPlayed.name);
        Assert.Equal(0.25f, Named("Falling Box").transform.position.y, 2);
        Play.Do("wait 4.5");
        Assert.Null(Named("Falling Box").GetComponent<Rigidbody>());
    }
}
