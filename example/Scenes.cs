/*
 * Builds the four scenes as GameObject hierarchies in code. Register ties each name to a builder,
 * and each builder creates objects through small helpers, sets the public fields that wire
 * components to each other and registers clickable buttons with Host. Objects that serve as
 * templates go through Engine.Prefab, and some prefabs point at themselves or at each other. Props
 * around the start sit on a ring computed by Ring. The layer constants feed the bit masks given to
 * raycasting and scanning components.
 */
using System.Collections.Generic;
using EVP;
using MLSpace;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The scenes the game loads, built in code as Unity's scene files would hold them: the objects the
/// scripts look up or a job needs, one of each kind. Art is named blank placeholders.
/// </summary>
public static class Scenes
{
    // Layers: 2 the player (Ignore Raycast), 8 world nodes, 9 pathing obstacles, 14 store floors, 15 module checks.
    const int PlayerLayer = 2, NodeLayer = 8, ObstacleLayer = 9, FloorLayer = 14, CheckLayer = 15;

    /// <summary>
    /// These are the names other code loads by: Program starts "menu" by default, and the menu's
    /// Return key asks for "main".
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("menu", Menu);
        Engine.RegisterScene("main", MainScene);
        Engine.RegisterScene("enabler", Enabler);
        Engine.RegisterScene("benchmark", Benchmark);
    }

    /// <summary>
    /// The parent is set without keeping world position, so x, y and z are local to the parent.
    /// With no parent they are world coordinates.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>A box with a renderer, a collider of that size and its multi-tags.</summary>
    static GameObject Box(string name, GameObject parent, Vector3 pos, Vector3 size, params string[] tags)
    {
        // The collider gets the full size given and the material is named after the object. Each
        // tag goes through the multi-tag helper, not Unity's single tag.
        GameObject go = Obj(name, parent, pos.x, pos.y, pos.z);
        go.AddComponent<BoxCollider>().size = size;
        go.AddComponent<MeshRenderer>().material = new Material(name);
        foreach (string t in tags) MultiTagsHelperMethods.AddTag(go, t);
        return go;
    }

    /// <summary>A place on the ring of things around the player's start, 2.5 out at eye level.</summary>
    static Vector3 Ring(int slot, float radius = 2.5f)
    {
        // Each slot is 18 degrees, so twenty slots close the circle. Sine goes to x and cosine to
        // z: slot 0 is (0, 1.5, 2.5), slot 5 is (2.5, 1.5, 0) and slot 10 is (0, 1.5, -2.5).
        float a = slot * 18 * Mathf.Deg2Rad;
        return new Vector3(radius * (float)System.Math.Sin(a), 1.5f, radius * (float)System.Math.Cos(a));
    }

    /// <summary>
    /// An unparented cube with sides of the given size on the default 2.5 ring.
    /// </summary>
    static GameObject Prop(string name, int slot, float size, params string[] tags) => Box(name, null, Ring(slot), Vector3.one * size, tags);

    static RectTransform Rect(string name, GameObject parent) => Obj(name, parent).AddComponent<RectTransform>();

    static Text Label(string name, GameObject parent, string text)
    {
        Text t = Rect(name, parent).gameObject.AddComponent<Text>();
        t.text = text;
        return t;
    }

    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();
    static AudioClip[] Clips(string name, int n)
    {
        var clips = new AudioClip[n];
        // Clips are numbered from 1, so Clips("day track", 4) names them "day track 1" to "day
        // track 4".
        for (int i = 0; i < n; i++) clips[i] = new AudioClip(name + " " + (i + 1));
        return clips;
    }

    /// <summary>The canvas with its fader: a full-screen black image at that alpha.</summary>
    static GameObject Canvas(float alpha)
    {
        // Host's texts command reads this fader back as "fade alpha". The menu and main scenes
        // start at 1, fully black, and the benchmark at 0.
        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<RectTransform>();
        Image fader = Rect("Fader", canvas).gameObject.AddComponent<Image>();
        fader.color = new Color(0, 0, 0, alpha);
        canvas.AddComponent<NeoFader>().image = fader;
        return canvas;
    }

    static Camera MainCamera(GameObject go)
    {
        // Camera.main finds the camera by this tag. Host's face command also needs that camera
        // parented to a player, and only the main scene's camera is.
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }

    static void Menu()
    {
        GameObject canvas = Canvas(1);
        initFade fade = Add<initFade>(canvas);
        fade.time = 1;
        fade.waitTime = 0.2f;
        MainCamera(Obj("Main Camera"));

        GameObject menu = Obj("Menu");
        mainmenu mm = Add<mainmenu>(menu);
        foreach (string b in new[] { "Play", "Benchmark", "Quit" }) Label(b + "Button", menu, b);
        // Each menu button is gated by the Menu object, so it stays clickable while that object is
        // active.
        Host.Button("Play", menu, mm.Play);
        Host.Button("Benchmark", menu, mm.Benchmark);
        Host.Button("Quit", menu, mm.Quit);

        Text info = Label("SystemInfo", canvas, "");
        Add<systemInfoText>(info.gameObject).text = info;

        loadSceneOnKey onKey = Add<loadSceneOnKey>(Obj("Start On Key"));
        onKey.key = KeyCode.Return;
        onKey.sceneToLoad = "main";

        openURLOnKey url = Add<openURLOnKey>(Obj("Feedback On Key"));
        url.key = KeyCode.U;
        url.URLString = "https://example.org/feedback";
        url.persistent = true;
    }

    static void Benchmark()
    {
        GameObject canvas = Canvas(0);
        MainCamera(Obj("Main Camera"));
        GameObject counter = Obj("Counter");
        moduleCounter mc = Add<moduleCounter>(counter);
        mc.status = Label("Status", canvas, "Generating...");
        mc.prBar = Rect("ProgressBar", canvas);
        timeScaleDebug ts = Add<timeScaleDebug>(counter);
        ts.timeScaleText = Label("TimeScale", canvas, "");
        ts.tilesText = Label("Tiles", canvas, "");
        perfTest perf = Add<perfTest>(counter);
        perf.loopIterations = 1000;
        perf.GO = counter;

        GameObject[] modules = { Tile("Tile Aisle"), Tile("Tile Showroom") };
        GameObject first = Obj("FirstNode");
        // The first node starts inactive. mc.firstNode below hands it to the counter.
        first.SetActive(false);
        GameObject node = Engine.Prefab(Obj("Node"));
        // The inactive first node and the node prefab get identical spawner settings. Both point
        // node at the prefab, so the prefab's node field refers to itself.
        foreach (GameObject n in new[] { first, node })
        {
            nodeSpawnAuto ns = Add<nodeSpawnAuto>(n);
            ns.modules = modules;
            ns.node = node;
            ns.MCS = mc;
            ns.targetAmount = 2000;
            ns.rotationAngle = new float[] { 0, 90, 180, 270 };
        }
        mc.firstNode = first;
    }

    /// <summary>A benchmark tile: a 20 × 20 floor whose top is at its node's height.</summary>
    static GameObject Tile(string name)
    {
        GameObject tile = Engine.Prefab(Obj(name));
        tile.tag = "floor";
        BoxCollider floor = Add<BoxCollider>(tile);
        // The collider is 0.2 thick and centred at -0.1, so it spans -0.2 to 0 and its top sits at
        // the tile's own height.
        floor.size = new Vector3(20, 0.2f, 20);
        floor.center = new Vector3(0, -0.1f, 0);
        Add<MeshRenderer>(tile).material = new Material(name);
        return tile;
    }

    static void Enabler()
    {
        GameObject sign = Obj("Sign", null, 3, 1, 6);
        // T toggles the sign. Y, below, destroys the crate, and destroySelfAfterwards is set on
        // the remover.
        actionOnKey toggle = Add<actionOnKey>(Obj("Sign Switch"));
        toggle.key = KeyCode.T;
        toggle.GO = sign;
        toggle.action = actionOnKey.actionEnum.toggle;

        GameObject crate = Obj("Old Crate", null, -3, 1, 6);
        actionOnKey remove = Add<actionOnKey>(Obj("Crate Remover"));
        remove.key = KeyCode.Y;
        remove.GO = crate;
        remove.action = actionOnKey.actionEnum.destroy;
        remove.destroySelfAfterwards = true;

        GameObject banner = Obj("Banner", null, 0, 3, 6);
        // The banner starts inactive and goes to a timer set to enable it at a level time of 5.
        banner.SetActive(false);
        activateAfterLevelTime later = Add<activateAfterLevelTime>(Obj("Banner Timer"));
        later.GO = banner;
        later.action = activateAfterLevelTime.actionEnum.enable;
        later.levelTime = 5;

        // The two togglers differ in their trigger flag and action: this one has onStart with
        // toggle, the next has onEnable with disable.
        toggler onStart = Add<toggler>(Obj("Poster Toggler"));
        onStart.GO = Obj("Poster", null, 0, 2, 7);
        onStart.onStart = true;
        onStart.action = toggler.actionEnum.toggle;
        toggler onEnable = Add<toggler>(Obj("Sale Light Toggler"));
        onEnable.GO = Obj("Sale Light", null, 2, 3, 7);
        onEnable.onEnable = true;
        onEnable.action = toggler.actionEnum.disable;

        GameObject shelf = Obj("Display Shelf", null, 5, 0, 8);
        foreach (string holder in new[] { "Box Holder", "Locked Holder" })
        {
            // The Box Holder gets a child named Vase and the Locked Holder one named Clock. Both
            // point at the shelf and carry the same nameMustNotBe, which names the second holder.
            setParent sp = Add<setParent>(Obj(holder == "Box Holder" ? "Vase" : "Clock", Obj(holder)));
            sp.newParent = shelf.transform;
            sp.onAwake = true;
            sp.nameMustNotBe = "Locked Holder";
        }

        // The object is created at (9, 9, 9) while its pos field is (1, 1.2, 7), so the two values
        // differ at start.
        Add<positionInit>(Obj("Price Tag", null, 9, 9, 9)).pos = new Vector3(1, 1.2f, 7);
        Add<randomScale>(Obj("Plant", null, -5, 0, 8));
    }

    static void MainScene()
    {
        // The object with globalVars comes first: its Start fills the statics the others read.
        GameObject gm = Obj("GameManager");
        globalVars gv = Add<globalVars>(gm);
        pauseMenu pm = Add<pauseMenu>(gm);
        infotext it = Add<infotext>(gm);
        staffSpawner ss = Add<staffSpawner>(gm);
        cartSpawn cs = Add<cartSpawn>(gm);
        dayNightCycle dnc = Add<dayNightCycle>(gm);
        // One AudioSource is shared by infotext, the globalVars hit sound and the day-night cycle.
        AudioSource gmAudio = Add<AudioSource>(gm);
        Add<toggleFPSLock>(gm);
        devScript dev = Add<devScript>(gm);

        // The canvas: fader, bars, texts, menus.
        GameObject canvas = Canvas(1);
        initFade fade = Add<initFade>(canvas);
        fade.time = 1;
        fade.waitTime = 0.2f;
        Text splash = Label("SplashText", canvas, "Press Space to begin your shift.");
        // The splash text starts hidden, and splashTime gets its object.
        splash.gameObject.SetActive(false);
        Add<splashTime>(canvas).text = splash.gameObject;
        Text dayCounter = Label("DayCounter", canvas, "Day 0");
        it.label = Label("InfoText", canvas, " ");
        it.BG = Rect("InfoBG", canvas).gameObject;
        Add<Animation>(it.BG);
        it.audioSrc = gmAudio;
        it.stayMultiplier = 1;
        // The pause menu starts inactive and gates the Resume button, so "button Resume" answers
        // with an error until the menu is shown.
        GameObject pauseGO = Obj("PauseMenu", canvas);
        Label("PauseText", pauseGO, "Paused. Space: main menu, Shift: quit");
        Host.Button("Resume", pauseGO, pm.PauseToggle);
        pauseGO.SetActive(false);
        pm.pauseMenuGO = pauseGO;
        // The death screen also starts inactive and gates the Menu button registered with the
        // player stats.
        GameObject death = Obj("DeathScreen", canvas);
        Text score = Label("Score", death, "");
        death.SetActive(false);
        Animator damageFX = Add<Animator>(Rect("DamageFX", canvas).gameObject);
        foreach (string slot in new[] { "Slot (1)", "Slot (2)", "Slot (3)" }) Add<Image>(Rect(slot, canvas).gameObject);
        // The big map starts hidden and the small one shown. Both go to the minimap below.
        GameObject mapBig = Add<Image>(Rect("MapBig", canvas).gameObject).gameObject;
        mapBig.SetActive(false);
        GameObject mapSmall = Add<Image>(Rect("MapSmall", canvas).gameObject).gameObject;

        // The player and its camera.
        GameObject player = Obj("Player", null, 0, 1, 0);
        player.tag = "Player";
        // Layer 2 is Unity's Ignore Raycast layer, and the camera mask below also leaves it out.
        player.layer = PlayerLayer;
        CharacterController cc = Add<CharacterController>(player);
        cc.radius = 0.4f;
        FirstPersonController fpc = Add<FirstPersonController>(player);
        fpc.m_WalkSpeed = 4;
        fpc.m_RunSpeed = 9;
        playerStats ps = Add<playerStats>(player);
        ps.HPBar = Rect("HPBar", canvas);
        ps.satBar = Rect("SatBar", canvas);
        ps.energyBar = Rect("EnergyBar", canvas);
        ps.deathScreen = death;
        ps.scoreText = score;
        Host.Button("Menu", death, ps.LoadMenu);
        PlayerHP php = Add<PlayerHP>(player);
        php.PS = ps;
        php.anim = damageFX;
        sprintTimer st = Add<sprintTimer>(player);
        st.FPC = fpc;
        st.PS = ps;
        st.maxEnergy = 10;
        st.bar = Rect("StaminaBar", canvas);
        Add<debugMove>(player).debug = true;
        worldGenTrigger wg = Add<worldGenTrigger>(player);
        wg.scanExtents = new Vector3(30, 30, 30);
        // Only node layer 8 is scanned, bit value 256, which is the layer StoreNode puts the store
        // nodes on.
        wg.layers = 1 << NodeLayer;
        wg.ticksPerSecond = 4;
        // This point moves with the player and is given to the wardrobe's hideObject.
        GameObject aiPoint = Obj("AIPoint", player);

        // The camera is 0.8 above the player's origin at y 1, so the eye starts at y 1.8.
        GameObject cam = Obj("Camera", player, 0, 0.8f, 0);
        MainCamera(cam);
        // Every layer except 2, 8 and 15: bits 4 + 256 + 32768 = 33028 are cleared. The same mask
        // goes to the interact, move, hide and melee rays, so they pass through the player, store
        // nodes and module check boxes.
        int mask = ~(1 << PlayerLayer | 1 << NodeLayer | 1 << CheckLayer);
        raycastInteract ri = Add<raycastInteract>(cam);
        ri.mask = mask;
        moveObject mo = Add<moveObject>(cam);
        mo.portableParent = null;
        mo.holdingParent = cam.transform;
        mo.PS = ps;
        mo.ST = st;
        mo.rayMaxLength = 4;
        mo.mask = mask;
        mo.AS = Add<AudioSource>(cam);
        mo.errorSound = new AudioClip("error");
        mo.boxExtents = new Vector3(1, 1, 1);
        hide hd = Add<hide>(cam);
        hd.rayMaxLength = 4;
        hd.mask = mask;
        melee ml = Add<melee>(cam);
        ml.origin = cam.transform;
        ml.mask = mask;
        // Melee reach is 3, one less than the move and hide rays' 4.
        ml.rayMaxLength = 3;
        ml.canDestroyFurniture = true;
        GOThrower thrower = Add<GOThrower>(cam);
        // A 0.2 ball tagged Physics, made a prefab for the thrower.
        thrower.GO = Engine.Prefab(Box("Ball", null, Vector3.zero, Vector3.one * 0.2f, "Physics"));
        thrower.throwThrust = 300;
        playAnimationOnClick click = Add<playAnimationOnClick>(cam);
        click.anim = Add<Animation>(Obj("Hands", cam, 0, -0.3f, 0.4f));
        click.animName = "Punch";
        Add<DepthOfFieldDeprecated>(cam).enabled = false;
        Add<DepthOfFieldScatter>(cam);
        Add<AntialiasingAsPostEffect>(cam);
        Add<HBAO_Integrated>(cam);
        // The photo filter is given to playerStats as its low-health effect.
        ps.lowHealthEffect = Add<Colorful.PhotoFilter>(cam);
        setGraphics sg = Add<setGraphics>(cam);
        sg.PPB = Add<PostProcessingBehaviour>(cam);
        sg.lowProfile = new PostProcessingProfile("Low");
        sg.highProfile = new PostProcessingProfile("High");
        sg.ultraProfile = new PostProcessingProfile("Ultra");
        sg.ultraProfile.screenSpaceReflection.settings = new ScreenSpaceReflectionModel.Settings { reflection = new ScreenSpaceReflectionModel.ReflectionSettings { maxDistance = 85 } };
        // High is the starting profile. Only ultra has screen-space reflection settings, with
        // maxDistance 85.
        sg.PPB.profile = sg.highProfile;
        GameObject phone = Obj("Phone", cam, 0.3f, -0.3f, 0.4f);
        Add<Light>(phone).enabled = false;
        Add<phoneLight>(phone);

        // The inventory: a first-person object for each item, named after it.
        GameObject invGO = Obj("Inventory", cam, 0, -0.2f, 0.6f);
        inventory inv = Add<inventory>(invGO);
        inv.slots = new[] { "", "", "" };
        // The index order is shared: entry 0 is apple and entry 1 is key in sprites, FPObjects and
        // worldItems alike.
        inv.sprites = new[] { new Sprite("apple"), new Sprite("key") };
        inv.emptySprite = new Sprite("empty");
        inv.objectsToActivate = new[] { "apple" };
        // The first-person objects are named after the items and start inactive.
        GameObject fpApple = Obj("apple", invGO), fpKey = Obj("key", invGO);
        Add<eat>(fpApple).foodValue = 20;
        fpApple.SetActive(false);
        fpKey.SetActive(false);
        inv.FPObjects = new[] { fpApple, fpKey };
        inv.label = Label("ItemLabel", canvas, "");
        inv.selector = Rect("Selector", canvas);
        GameObject worldApple = Pickup("apple", 0, "apple", invPickup.destroyPickup.GO, false);
        GameObject worldKey = Pickup("key", 0, "key", invPickup.destroyPickup.GO, false);
        // The world copies are built as pickups on ring slot 0 before becoming prefabs.
        inv.worldItems = new[] { Engine.Prefab(worldApple), Engine.Prefab(worldKey) };

        gv.player = player;
        gv.playerCam = cam;
        gv.hitAudioSource = gmAudio;
        gv.canvasGO = canvas;
        gv.objectHitSound = new AudioClip("hit");

        // Day and night, music, lights and what hears of them.
        GameObject sun = Obj("Sun", null, 0, 30, 0);
        Add<Light>(sun);
        Material skybox = new Material("Skybox");
        // The same skybox material goes to RenderSettings and to the cycle.
        RenderSettings.skybox = skybox;
        RenderSettings.fogEndDistance = 70;
        dnc.mainLight = sun;
        dnc.AS = gmAudio;
        dnc.lightsOnSnd = new AudioClip("lights on");
        dnc.lightsOffSnd = new AudioClip("lights off");
        dnc.skyboxMaterial = skybox;
        dnc.fogDayColor = new Color(0.8f, 0.8f, 0.75f);
        dnc.backgroundDayColor = new Color(0.6f, 0.7f, 0.9f);
        dnc.ambientDayColor = new Color(0.5f, 0.5f, 0.5f);
        dnc.ambientNightColor = new Color(0.05f, 0.05f, 0.1f);
        dnc.dayCounter = dayCounter;
        GameObject music = Obj("Music");
        musicPlayer mp = Add<musicPlayer>(music);
        mp.AS = Add<AudioSource>(music);
        mp.tracksDay = Clips("day track", 4);
        mp.tracksNight = Clips("night track", 4);
        GameObject particles = Obj("Dust Particles", null, 0, 3, 0);
        particleColor pc = Add<particleColor>(particles);
        pc.mat = new Material("Dust");
        pc.dayColor = new Color(1, 1, 0.9f);
        pc.nightColor = new Color(0.2f, 0.2f, 0.4f);
        // The objects that hear of day and night are the music, the dust particles, the camera and
        // the game manager.
        dnc.messages = new[] { music, particles, cam, gm };

        // The floor and the things around the player's start.
        Box("Floor", null, new Vector3(0, -0.1f, 0), new Vector3(40, 0.2f, 40));
        // Ring slots run Bed 0, Apple 1, FoodStore 2 and onward up to 19. The trolleys use slots
        // 16 and 17 on a wider ring of 3.
        sleep bed = Add<sleep>(Prop("Bed", 0, 0.5f, "Interactive"));
        bed.PS = ps;
        bed.FPC = fpc;
        Add<eatWorld>(Prop("Apple", 1, 0.3f, "Interactive")).foodValue = 15;
        GameObject storeMenu = Obj("FoodStoreMenu");
        foodStore fs = Add<foodStore>(storeMenu);
        fs.foodText = Label("FoodText", storeMenu, "");
        // Ring(2, 1.5) is the food store's direction at 1.5 out: 36 degrees gives x 0.88 and z
        // 1.21, with y set to 0 instead of eye level.
        fs.dropPos = Obj("FoodDropPoint", null, Ring(2, 1.5f).x, 0, Ring(2, 1.5f).z).transform;
        // Bread is worth 25 and soup 30. The apple prop above is worth 15 and the first-person
        // apple 20.
        fs.food = new[] { Engine.Prefab(Food("Bread", 25)), Engine.Prefab(Food("Soup", 30)) };
        storeMenu.SetActive(false);
        // The store menu starts hidden, and the context menu on the prop holds it.
        Add<contextMenu>(Prop("FoodStore", 2, 0.5f, "Interactive")).UI = storeMenu;

        GameObject shelfLight = Obj("Shelf Light", null, 0, 3, 3);
        Add<Light>(shelfLight);
        GameObject secretDoor = Obj("Secret Door", null, 0, 1, 6);
        secretDoor.SetActive(false);
        Action(Prop("ToggleButton", 3, 0.3f, "Interactive"), interactAction.IAction.Toggle, shelfLight);
        // The once button toggles the hidden secret door, has onlyOnce set and adds the tag
        // "Pressed".
        interactAction once = Action(Prop("OnceButton", 4, 0.3f, "Interactive"), interactAction.IAction.Toggle, secretDoor);
        once.onlyOnce = true;
        once.addTag = true;
        once.tagToAdd = "Pressed";
        // Hide and destroy take no target object.
        Action(Prop("HideBox", 5, 0.5f, "Interactive"), interactAction.IAction.Hide, null).removeInteractiveTag = true;
        Action(Prop("DestroyBox", 6, 0.5f, "Interactive"), interactAction.IAction.Destroy, null);
        Prop("Crate", 7, 1);
        Pickup("KeyPickup", 8, "key", invPickup.destroyPickup.GO, false);
        // Slot 16 also holds a trolley, so this pickup is moved to Ring(16, 2) plus 1.5 up, about
        // (-1.90, 3, 0.62).
        Pickup("SpareKeyPickup", 16, "key", invPickup.destroyPickup.hide, false).transform.position = Ring(16, 2) + Vector3.up * 1.5f;
        // Across the pickups all three destroy modes appear: GO, hide and script. Only ApplePickup
        // sets untag.
        Pickup("ApplePickup", 9, "apple", invPickup.destroyPickup.hide, true);
        Action(Prop("DisableButton", 18, 0.3f, "Interactive"), interactAction.IAction.Disable, Obj("Sign Board", null, 0, 2, 7));
        Pickup("Note", 19, "key", invPickup.destroyPickup.script, false);

        // Portable things, power and lamps.
        Add<portableStats>(Prop("Chair", 10, 0.5f, "Portable", "HP"));
        GameObject portableLamp = Prop("PortableLamp", 11, 0.4f, "Portable", "PowerGO");
        Add<portableStats>(portableLamp);
        Lamp(portableLamp);
        Prop("Battery", 12, 0.3f, "Power");
        GameObject lamp = Prop("Lamp", 13, 0.5f, "Interactive");
        powerCheckOnly lampPower = Lamp(lamp);
        // The socket lies on the lamp's 234-degree direction at 3.2 instead of 2.5. That puts it
        // 0.7 from the lamp's centre, less than the radius 1 that Lamp sets.
        Box("Socket", null, Ring(13, 3.2f), Vector3.one * 0.3f, "Power");
        GameObject lampMenuGO = Obj("LampMenu", lamp);
        lampMenu lm = Add<lampMenu>(lampMenuGO);
        lm.PC = lampPower;
        // normalLamp is the shade object that Lamp made. The broken version starts hidden.
        lm.normalLamp = lampPower.rend.gameObject;
        lm.brokenLamp = Obj("LampBroken", lamp);
        lm.brokenLamp.SetActive(false);
        Label("Desc", lampMenuGO, "A floor lamp. It needs power to light up.");
        lampMenuGO.SetActive(false);
        Add<contextMenu>(lamp).UI = lampMenuGO;
        // A 2-unit trigger carrying lampDamage, at (-6, 1, 0).
        Add<lampDamage>(Box("Broken Wire", null, new Vector3(-6, 1, 0), Vector3.one * 2)).GetComponent<BoxCollider>().isTrigger = true;
        GameObject ceiling = Obj("Ceiling Light", null, 0, 4, -3);
        Add<Light>(ceiling);
        Add<lampBreak>(ceiling);

        // Hiding, furniture, trolleys.
        hideObject ho = Add<hideObject>(Prop("Wardrobe", 14, 0.8f, "Hide"));
        ho.successChance = 30;
        ho.FPC = fpc;
        ho.AIPoint = aiPoint;
        Add<FurnitureHP>(Prop("Cabinet", 15, 0.5f, "HP")).HP = 10;
        // One trolley upright and one upside down, turned 180 degrees about z.
        Trolley("Trolley", Ring(16, 3), Quaternion.Euler(0, 0, 0));
        Trolley("FlippedTrolley", Ring(17, 3), Quaternion.Euler(0, 0, 180));
        // The cart prefab has a Rigidbody of mass 20, which the scene's trolleys lack. cartSpawn
        // and devScript share it.
        GameObject cart = Engine.Prefab(Trolley("Cart", Vector3.zero, Quaternion.identity));
        Add<Rigidbody>(cart).mass = 20;
        cs.Cart = cart;
        cs.offset = new Vector3(0, 0.5f, 8);
        dev.cart = cart;
        GameObject debugCam = Obj("DebugCamera", null, 0, 20, 0);
        Add<Camera>(debugCam);
        // The debug camera starts inactive and has no MainCamera tag, so Camera.main stays the
        // player's.
        debugCam.SetActive(false);
        dev.debugCam = debugCam;

        // Physics helpers.
        GameObject zone = Box("PhysicsZone", null, new Vector3(7, 1, 0), new Vector3(2, 2, 2));
        zone.GetComponent<BoxCollider>().isTrigger = true;
        Add<Rigidbody>(zone).isKinematic = true;
        Add<enablePhysicsOnCol>(zone);
        GameObject box = Box("Falling Box", null, new Vector3(5, 3, 5), Vector3.one * 0.5f);
        Add<Rigidbody>(box);
        Add<destroyRigidbody>(box).destroyTime = 5;
        Add<collisionSoundsStatic>(box).clip = new AudioClip("thud");

        // Staff: the prefab the spawner and the developer keys copy, and the scene's own.
        GameObject idle = Obj("IdlePoint", null, -0.5f, 1, -3.16f);
        // The prefab goes to the spawner with a count of 3. A separate staff member stands in the
        // scene at z -12, and both share one idle point.
        ss.staff = Engine.Prefab(Staff(Vector3.zero, idle));
        ss.spawnCount = 3;
        Staff(new Vector3(0, 1, -12), idle);

        // The self-building store, out on z, and its helpers.
        GameObject[] storeModules = { StoreModule("Aisle Module"), StoreModule("Showroom Module") };
        Add<nodeVars>(Obj("NodeVars")).modulesArray = storeModules;
        // The node prefab's node field points at itself, and the scene node at (0, 5, 50) points
        // at the prefab.
        GameObject nodePrefab = Engine.Prefab(StoreNode(Vector3.zero));
        nodePrefab.GetComponent<nodeSpawn>().node = nodePrefab;
        // At y 5, a module floor whose top is 5 below the node comes out at y 0, level with the
        // main floor.
        StoreNode(new Vector3(0, 5, 50)).GetComponent<nodeSpawn>().node = nodePrefab;
        Add<mainSpawner>(Obj("Hallway Spawner")).hallway = Engine.Prefab(Obj("Hallway"));
        RandomSpawner rs = Add<RandomSpawner>(Obj("Display Spawner"));
        rs.template = Engine.Prefab(Obj("Display")).transform;
        rs.size = new Vector2(2, 2);
        // Each holder sits at (0, 50, 0) with its child at local (100, 5, 0), so the child is at
        // world (100, 55, 0). Both children get the aisle module.
        foreach (string n in new[] { "Debug Spawn A", "Debug Spawn B" })
            Add<debugInstantiate>(Obj(n, Obj(n + " Holder", null, 0, 50, 0), 100, 5, 0)).GO = storeModules[0];

        // The pathing agent and its obstacle, the avoidance agent among walls.
        Pather pather = Add<Pather>(Obj("Pather", null, -50, 1, 0));
        pather.intelligence = 5;
        pather.memory = 10;
        pather.speed = 3;
        // Obstacle layer 9 has bit value 512, the layer Obstacle gives its Poly child.
        pather.layer = 1 << ObstacleLayer;
        pather.player = player.transform;
        Obstacle("Obstacle", new Vector3(-30, 1, 0));
        GameObject avoider = Obj("Avoider", null, 60, 1, 0);
        // The scanner is a child at the avoider's origin and casts 8 rays.
        localAvoidance la = Add<localAvoidance>(Obj("Scanner", avoider, 0, 0, 0));
        la.rayAmount = 8;
        localAvoidanceMover lam = Add<localAvoidanceMover>(avoider);
        lam.LAS = la;
        lam.moveSpeed = 2;
        lam.CC = Add<CharacterController>(avoider);
        // The walls close off the avoider's north and west. The north wall's near face is at z 3.5
        // and the west wall's at x 54.5.
        Box("Wall North", null, new Vector3(60, 1, 4), new Vector3(12, 2, 1));
        Box("Wall West", null, new Vector3(54, 1, 0), new Vector3(1, 2, 8));

        // Followers and the minimap.
        GameObject mapCam = Obj("MinimapCamera", null, 0, 51, 0);
        Camera mc = Add<Camera>(mapCam);
        mc.orthographic = true;
        // An orthographic size of 30 shows 60 units from top to bottom.
        mc.orthographicSize = 30;
        FollowTarget follow = Add<FollowTarget>(mapCam);
        follow.target = player.transform;
        // 50 above the player, who starts at y 1, which matches the camera's start height of 51.
        follow.offset = new Vector3(0, 50, 0);
        FollowTarget marker = Add<FollowTarget>(Obj("PlayerMarker", null, 0, 40, 0));
        marker.target = player.transform;
        marker.onlyXZ = true;
        GameObject ground = Box("GroundCollider", null, new Vector3(0, -3, 0), new Vector3(10, 0.2f, 10));
        Add<groundCollider>(ground).player = player.transform;
        minimap map = Add<minimap>(Obj("Minimap"));
        map.mapBig = mapBig;
        map.mapSmall = mapSmall;
        map.cam = mc;

        // The vehicle helpers.
        GameObject vehicle = Box("Vehicle", null, new Vector3(0, 0.7f, -16), new Vector3(1, 1, 2));
        // A 180-degree yaw turns the vehicle to face -z.
        vehicle.transform.rotation = Quaternion.Euler(0, 180, 0);
        Add<Rigidbody>(vehicle).mass = 100;
        Add<VehicleController>(vehicle).maxSteerAngle = 30;
        Add<FollowHeading>(vehicle).heading = 90;
        Add<VehicleNitro>(vehicle);
        Add<RigidbodyImpulse>(vehicle).key = KeyCode.R;
        GroundMaterialManager gmm = Add<GroundMaterialManager>(Obj("GroundMaterials"));
        // Carpet is soft with grip 0.7, and tarmac keeps the defaults.
        gmm.groundMaterials = new[]
        {
            new GroundMaterial { physicMaterial = new PhysicMaterial { name = "Tarmac" } },
            new GroundMaterial { physicMaterial = new PhysicMaterial { name = "Carpet" }, surfaceType = GroundMaterial.SurfaceType.Soft, grip = 0.7f }
        };
    }

    /// <summary>
    /// Returns the component so callers can set more fields. The target may be null.
    /// </summary>
    static interactAction Action(GameObject go, interactAction.IAction action, GameObject target)
    {
        interactAction ia = Add<interactAction>(go);
        ia.action = action;
        ia.GO = target;
        return ia;
    }

    static GameObject Pickup(string name, int slot, string item, invPickup.destroyPickup mode, bool untag)
    {
        // Every pickup is a 0.3 cube tagged Pickup and Interactive on the 2.5 ring.
        GameObject go = Prop(name, slot, 0.3f, "Pickup", "Interactive");
        invPickup p = Add<invPickup>(go);
        p.itemName = item;
        p.destroyMode = mode;
        p.untag = untag;
        return go;
    }

    static GameObject Food(string name, float value)
    {
        // Built at the origin, since food is only used through prefabs.
        GameObject go = Box(name, null, Vector3.zero, Vector3.one * 0.3f, "Interactive");
        Add<eatWorld>(go).foodValue = value;
        return go;
    }

    /// <summary>A lamp: its shade with its own material and the light inside, and its sparks.</summary>
    static powerCheckOnly Lamp(GameObject go)
    {
        powerCheckOnly pc = Add<powerCheckOnly>(go);
        // The shade sits 0.3 up and the light 0.2 above it, so the light is 0.5 above the lamp.
        // The light starts off and the sparks inactive.
        GameObject shade = Obj(go.name + " Shade", go, 0, 0.3f, 0);
        pc.rend = Add<MeshRenderer>(shade);
        pc.rend.material = new Material("Lamp Glass");
        pc.lamp = Add<Light>(Obj(go.name + " Light", shade, 0, 0.2f, 0));
        pc.lamp.enabled = false;
        pc.sparks = Obj(go.name + " Sparks", go);
        pc.sparks.SetActive(false);
        pc.radius = 1;
        return pc;
    }

    static GameObject Trolley(string name, Vector3 pos, Quaternion rot)
    {
        GameObject go = Box(name, null, pos, new Vector3(1, 1, 1.5f), "Interactive");
        go.transform.rotation = rot;
        trolleyController tc = Add<trolleyController>(go);
        // The seat is 0.6 up and 0.5 back. Both car components start disabled.
        tc.dropPos = Obj("Seat", go, 0, 0.6f, -0.5f).transform;
        tc.CC = Add<CarController>(go);
        tc.CUC = Add<CarUserControl>(go);
        tc.CC.enabled = false;
        tc.CUC.enabled = false;
        return go;
    }

    static GameObject Staff(Vector3 pos, GameObject idle)
    {
        // The Unity tag Staff and the multi-tag HP are set separately.
        GameObject go = Box("Staff", null, pos, new Vector3(0.8f, 2, 0.8f), "HP");
        go.tag = "Staff";
        Add<Rigidbody>(go).isKinematic = true;
        staffAudio sa = Add<staffAudio>(go);
        sa.AS = Add<AudioSource>(go);
        sa.StepAS = Add<AudioSource>(go);
        // Three sources. FXAS is shared by staffHP and staffHit.
        sa.FXAS = Add<AudioSource>(go);
        sa.idle = Clips("staff idle", 3);
        sa.swingSound = new AudioClip("swing");
        sa.step = new AudioClip("step");
        staffHP hp = Add<staffHP>(go);
        hp.HP = 30;
        hp.AS = sa.FXAS;
        hp.dmgSound = new AudioClip("staff hurt");
        // A trigger 0.6 ahead of the body, 1 × 1.5 × 1 in size.
        GameObject hitGO = Obj("Hit", go, 0, 0, 0.6f);
        BoxCollider hitBox = Add<BoxCollider>(hitGO);
        hitBox.isTrigger = true;
        hitBox.size = new Vector3(1, 1.5f, 1);
        staffHit sh = Add<staffHit>(hitGO);
        sh.dmg = 20;
        sh.AS = sa.FXAS;
        sh.hitSound = new AudioClip("staff hit");
        StaffAI ai = Add<StaffAI>(go);
        ai.idleTarget = idle.transform;
        ai.SHS = sh;
        ai.anim = Add<Animator>(go);
        ai.audio = sa;
        // furnitureDamage is 10, the same as the cabinet's HP.
        ai.furnitureDamage = 10;
        // Only the player layer 2 is included, bit value 4.
        ai.layers = 1 << PlayerLayer;
        ai.extents = new Vector3(1, 1, 1);
        ai.BOA = Add<BasicObstacleAvoidance>(go);
        ai.BOA.moveSpeed = 3;
        return go;
    }

    /// <summary>A store module: its floor 5 below the node (layer 14), a check box above it.</summary>
    static GameObject StoreModule(string name)
    {
        GameObject module = Engine.Prefab(Obj(name));
        Add<Rigidbody>(module).isKinematic = true;
        // The floor is centred at -5.1 and 0.2 thick, so its top is exactly 5 below the module
        // origin.
        GameObject floor = Box("Floor", module, new Vector3(0, -5.1f, 0), new Vector3(20, 0.2f, 20));
        floor.tag = "floor";
        floor.layer = FloorLayer;
        // The check sits 3 above the floor top. Its 19 × 19 trigger is 0.5 in from each edge of
        // the 20 × 20 floor.
        GameObject check = Obj("Check", module, 0, -2, 0);
        check.layer = CheckLayer;
        BoxCollider cb = Add<BoxCollider>(check);
        cb.isTrigger = true;
        cb.size = new Vector3(19, 1, 19);
        Add<checkOtherGO>(check);
        // The shelf is centred at -4 and 2 tall, so it spans -5 to -3 and rests on the floor top.
        Box("Shelf", module, new Vector3(0, -4, 0), new Vector3(2, 2, 8));
        return module;
    }

    static GameObject StoreNode(Vector3 pos)
    {
        GameObject node = Obj("StoreNode", null, pos.x, pos.y, pos.z);
        node.layer = NodeLayer;
        // The node is a trigger on node layer 8. worldGenTrigger scans that layer, and the camera
        // mask skips it.
        Add<BoxCollider>(node).isTrigger = true;
        Add<nodeSpawn>(node).rotate = true;
        return node;
    }

    static void Obstacle(string name, Vector3 pos)
    {
        // Each call makes its own Obstacles parent, with the root at the given position.
        GameObject root = Obj(name, Obj("Obstacles"), pos.x, pos.y, pos.z);
        GameObject bounds = Obj("Bounds", root);
        // The bounds are scaled 6 × 2 × 6. The Poly child goes on obstacle layer 9, the layer the
        // pather's mask holds.
        bounds.transform.localScale = new Vector3(6, 2, 6);
        Add<MeshRenderer>(bounds);
        GameObject poly = Obj("Poly", root);
        poly.layer = ObstacleLayer;
        Obstacle ob = Add<Obstacle>(root);
        ob.bounds = bounds.transform;
        ob.polyCollider = Add<PolygonCollider2D>(poly);
    }
}
