// The Game scene, loaded additively over a level: MainController, its controllers, the player and the cameras.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Tutorial;

static partial class GameScene
{
    /// <summary>
    /// Ties Build to the scene name "Game"; HostApp.Boot calls this before it loads any scene.
    /// </summary>
    public static void Register()
    {
        SceneManager.AddBuilder("Game", Build);
    }

    static AudioClip Clip(string name)
    {
        // Loads a clip from Resources/Sounds by name; Resources.Load returns null when no asset of
        // that name and type exists.
        return Resources.Load<AudioClip>("Sounds/" + name);
    }

    static void Build()
    {
        // Created first, so their Awake (instances, queues) runs before MainController's.
        var es = Make.Obj("EventSystem");
        es.AddComponent<EventSystem>();
        es.AddComponent<UIInfo>();
        var sounder = Make.Obj("Sounder");
        sounder.AddComponent<AudioSource>();
        sounder.AddComponent<Sounder>();

        var cam = Make.Obj("Main Camera", (Transform)null, new Vector3(0, 15, -8));
        // The MainCamera tag is what makes Camera.main return this camera, and HostApp aims its
        // world clicks through Camera.main.
        cam.tag = "MainCamera";
        var main_camera = cam.AddComponent<Camera>();
        main_camera.orthographicSize = 10;
        // A second camera far behind the origin; Ui sets the HUD canvas to ScreenSpaceCamera with
        // this camera as its worldCamera, so it draws the HUD.
        var ui_cam = Make.Obj("UI Camera", (Transform)null, new Vector3(0, 0, -100)).AddComponent<Camera>();

        // The player is built first, because the zoom needs its transform as target.
        var player = Player();
        var zoom = cam.AddComponent<CameraZoom>();
        zoom.target = player.transform;
        zoom.zoom_value = .3f;
        // Each of these curves gives one value at zoom 0 and one at zoom 1; zoom_value .3 picks a
        // point between the two ends.
        zoom.distance = Make.Curve(0, 10, 1, 25);
        // The offset keeps the player in the middle of the view: height / tan(pitch).
        zoom.offset = Make.Curve(0, -8.4f, 1, -11.7f);
        // The angle is the pitch in the offset rule: at zoom 0, 10 / tan 50° ≈ 8.4, and at zoom 1,
        // 25 / tan 65° ≈ 11.7, the two offset ends negated, with the distance curve as the height.
        zoom.angle = Make.Curve(0, 50, 1, 65);

        var io_collection = Make.Obj("IOCollection").AddComponent<IOCollection>();
        io_collection.path = "Items";
        io_collection.recipes = Prefabs.Recipes;

        var enemies = Make.Obj("EnemyController").AddComponent<EnemyController>();
        enemies.source = Prefabs.Enemies;

        var time = Make.Obj("TimeController").AddComponent<TimeController>();
        // The clock starts at 08:00 game time.
        time.StartTime = new HourMin().Set(8, 0);
        time.xp_per_hour = 5;
        // Light by hour: .2 at midnight, .6 at 6 and at 18, full 1 at noon; hours 0 and 24 share a
        // value, so the day wraps without a jump.
        time.lighting_curve_by_24h = Make.Curve(0, .2f, 6, .6f, 12, 1, 18, .6f, 24, .2f);
        time.light_curve_multipler = 1;
        time.ratio_1h_sec = 60;

        // The tutorial's message panel is not set here; Ui attaches it.
        var weather = Weather();
        var tutor = Make.Obj("Tutorial").AddComponent<TutorialController>();
        tutor.states = TutorialStates();

        // An empty object; only its transform is handed to MainController as the fishing point.
        var fishing = Make.Obj("Fishing Marker");

        // Job 33's helpers that start things on their own wait switched off: an enemy without a
        // spawn zone and free items at every level start.
        var spawner = Make.Obj("Enemy Spawner");
        var nav = spawner.AddComponent<TNavNPC>();
        nav.ec = enemies;
        nav.CreateID = 2;
        spawner.SetActive(false);
        var start_items = Make.Obj("Start Items");
        // The two item ids this helper holds are the axe and the berries.
        start_items.AddComponent<StartItemsInBackPack>().start_items_ids = new[] { Prefabs.Axe, Prefabs.Berries };
        start_items.SetActive(false);

        // Ui needs the player and the tutor already made: it gives the backpack to the player and
        // the message panel to the tutor.
        var ui = Ui(main_camera, ui_cam.GetComponent<Camera>(), player, tutor);

        // Created last: its Awake wires everything above, so theirs must have run.
        var main = Make.Obj("MainController").AddComponent<MainController>();
        main.player = player;
        main.main_camera = main_camera;
        // The UI pieces come from the UiRefs that Ui returned.
        main.inter_controller = ui.interaction;
        main.io_collection = io_collection;
        main.craft_menu = ui.craft;
        main.container_menu = ui.loot;
        main.enemy_controller = enemies;
        main.player_frame = ui.frame;
        main.time_controller = time;
        main.overlay = ui.overlay;
        main.weather_controller = weather;
        main.tutor = tutor;
        // Bitwise OR of the two masks, so the path search accepts both ground and water layers.
        main.path_serch_layer_allowed = Prefabs.GroundMask | Prefabs.WaterMask;
        main.fishing_results_id = new[] { Prefabs.Fish };
        main.fishing_transform = fishing.transform;
        main.coins = ui.coins;
        main.save_timer = 60;
    }

    static PlayerScript Player()
    {
        var go = Make.Obj("Player");
        // Ignore Raycast: the player's own body never takes the pointer's clicks or blocks its reach ray.
        go.layer = 2;
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(.6f, 1.8f, .6f);
        // The box is 1.8 tall and centred .9 up, so it spans from the object's origin to 1.8: the
        // origin is at the feet.
        box.center = Vector3.up * .9f;
        // Each call makes a fresh Standard material instead of sharing an asset.
        go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        var agent = go.AddComponent<NavMeshAgent>();
        agent.speed = 5;
        // The agent is added disabled, so it does no navigation until something enables it.
        agent.enabled = false;
        var anim = go.AddComponent<Animator>();
        var p = go.AddComponent<PlayerScript>();
        p.anim = anim;
        // The script's speed matches the agent's speed of 5.
        p.speed = 5;
        p.weapon_handler = Make.Obj("Hand", go, new Vector3(.4f, 1, .3f)).transform;
        p.hp = Prefabs.NewStat("hp", 200, 200);
        p.hunger = Prefabs.NewStat("hunger", 125, 125);

        var sounds = go.AddComponent<PlayerSounds>();
        // Three separate AudioSources let the looping walk sound, action sounds and hit sounds
        // play at the same time.
        sounds.walk_src = go.AddComponent<AudioSource>();
        sounds.walk_src.loop = true;
        sounds.walk_src.clip = Clip("Walk");
        sounds.action_src = go.AddComponent<AudioSource>();
        sounds.take_damage_src = go.AddComponent<AudioSource>();
        sounds.walk = Clip("Walk");
        sounds.take_damage = new[] { Clip("Hit") };
        var actions = new List<PlayerSounds.ActionSounds>();
        // Each action name also names its clip file, e.g. "Attack" loads Sounds/Attack.
        foreach (var a in new[] { "PickUp", "Attack", "Arrow" })
            actions.Add(new PlayerSounds.ActionSounds { ActionName = a, Clip = Clip(a) });
        sounds.action_sounds = actions.ToArray();
        p.sounds = sounds;

        var marker = Make.Obj("Walk Marker");
        p.sprite_target = marker.AddComponent<SpriteRenderer>();
        p.walk_sprt = Make.Sprite("walk");
        p.select_sprt = Make.Sprite("select");
        // The walk marker starts hidden; the player gets its SpriteRenderer and both sprites.
        marker.SetActive(false);
        return p;
    }

    static WeatherController Weather()
    {
        var go = Make.Obj("Weather");
        var w = go.AddComponent<WeatherController>();
        // Rain and all lightning pieces are children of the Weather object.
        var rain = Make.Obj("Rain", go);
        w.Rain = rain.AddComponent<MyRainScript>();
        w.Rain.rain_sound = Clip("Rain");

        var bolt = Make.Obj("Lightning", go);
        w.lighting = bolt.AddComponent<Lighting>();
        w.lighting.objectLighting = Make.Obj("Bolt", bolt).AddComponent<LineRenderer>();
        w.lighting.auraLighting = Make.Obj("Aura", bolt).AddComponent<LineRenderer>();
        // The flash light sits 10 above the lightning object and starts inactive.
        var flash = Make.Obj("Flash", bolt, new Vector3(0, 10, 0));
        w.lighting.ShineLight = flash.AddComponent<Light>();
        flash.SetActive(false);

        // Arguments are fog density, rain intensity, lightning flag and colour; only Storm has
        // lightning, and only Low Rain (.4) and Storm (1) have rain.
        w.sunnyScenario = Scenario(go, "Sunny", .002f, 0, false, new Color(.9f, .95f, 1));
        w.cloudyScenario = Scenario(go, "Cloudy", .01f, 0, false, Color.gray);
        w.foggyScenario = Scenario(go, "Foggy", .05f, 0, false, new Color(.8f, .8f, .8f));
        w.lowRainScenario = Scenario(go, "Low Rain", .015f, .4f, false, Color.gray);
        w.stormScenario = Scenario(go, "Storm", .03f, 1, true, new Color(.3f, .3f, .35f));
        w.sandstormScenario = Scenario(go, "Sandstorm", .04f, 0, false, new Color(.9f, .8f, .5f));
        return w;
    }

    static BasicWeatherScenario Scenario(GameObject parent, string name, float fog, float rain, bool lightning, Color color)
    {
        var s = Make.Obj(name, parent).AddComponent<BasicWeatherScenario>();
        s.FogDensity = fog;
        // One colour serves as both fog and sky colour.
        s.FogColor = s.SkyColor = color;
        s.RainIntensity = rain;
        s.WillLighting = lightning;
        // Cloud speed and transition speed are the same for every scenario.
        s.CloudSpeed = 1;
        s.SpeedTransition = .5f;
        return s;
    }

    /// <summary>Island 1's tutorial: each message holds its target count.</summary>
    static List<TutorialState> TutorialStates()
    {
        var list = new List<TutorialState>();
        // add captures list; an id of 0 marks a step with no target item, and such a step gets no
        // icon, as Kill and Sleep show.
        System.Action<TutorialState.Kind, int, int, string> add = (kind, id, count, message) =>
            list.Add(new TutorialState { kind = kind, target_id = id, max_count = count, message = message,
                icon = id == 0 ? null : Make.Sprite("ITEM" + id) });
        // The steps are kept in this order, and each max_count equals the number in its message.
        add(TutorialState.Kind.Gather, Prefabs.Tree, 1, "Cut down 1 tree");
        add(TutorialState.Kind.Craft, Prefabs.Axe, 1, "Craft 1 axe");
        add(TutorialState.Kind.Equip, Prefabs.Axe, 1, "Equip 1 axe");
        add(TutorialState.Kind.Consume, Prefabs.Berries, 2, "Eat 2 berries");
        add(TutorialState.Kind.Build, Prefabs.Workbench, 1, "Build 1 workbench");
        add(TutorialState.Kind.Kill, 0, 1, "Kill 1 animal");
        add(TutorialState.Kind.Sleep, 0, 1, "Sleep 1 time in a bed");
        return list;
    }
}
