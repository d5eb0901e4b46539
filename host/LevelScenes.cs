// The level scenes Level1, Level2 and the cave Level1A: ground, water, sun, spawn zones, trees and default objects.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// LevelScenes.Register only hands lambdas to SceneManager.AddBuilder. Build runs each time one of
/// those lambdas is invoked, and every run creates a fresh set of objects.
/// </summary>
static class LevelScenes
{
    /// <summary>A default object: item id, unique name, position and optional per-instance setup.</summary>
    class Spot
    {
        /// <summary>
        /// The position always has y = 0, because the constructor takes only x and z. The setup
        /// runs on the placed copy after instantiation and may be null.
        /// </summary>
        public int id; public string name; public Vector3 pos; public Action<InteractableObject> setup;
        public Spot(int id, string name, float x, float z, Action<InteractableObject> setup = null)
        { this.id = id; this.name = name; pos = new Vector3(x, 0, z); this.setup = setup; }
    }

    public static void Register()
    {
        // Level1 has an island half-width of 20 (a 40 by 40 square), three entrances, five trees
        // and two spawn zones. Entrances 1 and 2, at (12,10) and (-12,-10), are where the cave's
        // exits lead back with CaveTo("", 1) and CaveTo("", 2); they lie next to the Cave and Cave
        // 2 spots. The "Cave" label matches only the spot named exactly "Cave", not "Cave 2".
        SceneManager.AddBuilder("Level1", () => Build(1, "", 20, .9f,
            new[] { P(0, 0), P(12, 10), P(-12, -10) },
            new[] { P(-6, 4), P(-8, 7), P(-5, 9), P(6, 8), P(9, 5) },
            new[] { P(12, -14), P(-12, 12) },
            new[]
            {
                new Spot(Prefabs.Rock, "Rock", 5, -4, Snap),
                new Spot(Prefabs.Chest, "Chest", -4, -3, Loot(Prefabs.Berries, Prefabs.Berries, Prefabs.Wood, Prefabs.Stone, Prefabs.Arrow, Prefabs.Arrow)),
                new Spot(Prefabs.Workbench, "Workbench", 3, 3),
                new Spot(Prefabs.Bed, "Bed", -3, -8),
                new Spot(Prefabs.Door, "Door", 2, -8, ClosedDoor),
                new Spot(Prefabs.Cave, "Cave", 14, 12, CaveTo("A", 0)),
                new Spot(Prefabs.Cave, "Cave 2", -14, -12, CaveTo("A", 1)),
                new Spot(Prefabs.FortuneStone, "Fortune stone", 0, -12, Snap),
                new Spot(Prefabs.Tnt, "TNT", 10, -8),
                new Spot(Prefabs.GardenBed, "Garden bed", -10, -4),
                new Spot(Prefabs.Axe, "Axe", 2, 1),
                new Spot(Prefabs.Berries, "Berries", -1, 2),
                new Spot(Prefabs.FishingRod, "Fishing rod", 1, -2),
                new Spot(Prefabs.Bow, "Bow", -2, -1),
                new Spot(Prefabs.Arrow, "Arrow 1", -2.5f, 1.5f),
                new Spot(Prefabs.Arrow, "Arrow 2", -3, 1.5f),
                new Spot(Prefabs.Arrow, "Arrow 3", -3.5f, 1.5f),
                new Spot(Prefabs.Map, "Map", 4, -1),
                new Spot(Prefabs.Torch, "Torch", -4, 1),
                new Spot(Prefabs.Wood, "Wood", 1, 3),
                new Spot(Prefabs.Stone, "Stone", 0, 4),
            }, "Cave"));

        // Level2 has a single entrance, so only entrance index 0 is valid here. No cave leads into
        // it, and the null label places no Indicator label.
        SceneManager.AddBuilder("Level2", () => Build(2, "", 20, .9f,
            new[] { P(0, 0) },
            new[] { P(-5, 5), P(-7, 8), P(6, 6), P(8, 9) },
            new[] { P(-12, -12), P(12, -12) },
            new[]
            {
                new Spot(Prefabs.Rock, "Rock", 6, -3, Snap),
                new Spot(Prefabs.Chest, "Chest", -4, -4, Loot(Prefabs.Fish, Prefabs.Tomato, Prefabs.Arrow, Prefabs.Arrow, Prefabs.Coin)),
                new Spot(Prefabs.Workbench, "Workbench", 3, 3),
                new Spot(Prefabs.GardenBed, "Garden bed", -9, 0),
                new Spot(Prefabs.Bed, "Bed", 0, -8),
                new Spot(Prefabs.Berries, "Berries", -1, 2),
                new Spot(Prefabs.Axe, "Axe", 2, 1),
            }, null));

        // Level1A reuses level number 1 with tag "A", the same tag Level1's caves pass to CaveTo,
        // and its sun is dimmer (.3 against .9). Its island is 30 by 30 with no trees. Its
        // entrances at (8,8) and (-8,-8) are entrance 0 and entrance 1, the targets of Level1's
        // two caves.
        SceneManager.AddBuilder("Level1A", () => Build(1, "A", 15, .3f,
            new[] { P(8, 8), P(-8, -8) },
            new Vector3[0],
            new[] { P(6, -6), P(-6, 6) },
            new[]
            {
                new Spot(Prefabs.Cave, "Exit", 10, 10, CaveTo("", 1)),
                new Spot(Prefabs.Cave, "Exit 2", -10, -10, CaveTo("", 2)),
                new Spot(Prefabs.Rock, "Rock", 3, 0, Snap),
                new Spot(Prefabs.Rock, "Rock 2", -3, 2, Snap),
                new Spot(Prefabs.Chest, "Chest", 0, -4, Loot(Prefabs.Torch, Prefabs.Coin, Prefabs.Coin, Prefabs.Stone)),
                new Spot(Prefabs.Tnt, "TNT", -5, 5),
            }, "Exit"));
    }

    /// <summary>
    /// Builds a point on the ground plane (y = 0) from x and z.
    /// </summary>
    static Vector3 P(float x, float z) { return new Vector3(x, 0, z); }

    static void Snap(InteractableObject io)
    {
        // The Generator receives the ground layer mask, which is 1 << 8.
        io.gameObject.AddComponent<Generator>().ground = Prefabs.GroundMask;
    }

    /// <summary>
    /// Returns a setup that appends one loot reference per id, in the order given. Duplicates are
    /// kept, so Level1's chest gets six entries, two of them Berries and two Arrow. Ids are
    /// 1-based, hence id - 1 into Prefabs.Items.
    /// </summary>
    static Action<InteractableObject> Loot(params int[] ids)
    {
        return io =>
        {
            foreach (int id in ids)
                io.loot_info.list.Add(new IORef(Prefabs.Items[id - 1]));
        };
    }

    static Action<InteractableObject> CaveTo(string tag, int entrance)
    {
        return io =>
        {
            // The Cave prefab carries a Cave_effect whose level_tag is "A". This overwrites that
            // tag and sets the entrance index for each placed copy.
            var c = io.GetComponent<Cave_effect>();
            c.level_tag = tag;
            c.entrance = entrance;
        };
    }

    static void ClosedDoor(InteractableObject io)
    {
        // The Door prefab gets an Animator in Prefabs. Setting this bool makes placed doors start
        // closed.
        io.GetComponent<Animator>().SetBool("Closed", true);
    }

    /// <summary>
    /// One level: half is the half-width of the square island, entrances are the player's start points
    /// (StaticData.Entrance indexes them), label names the object an Indicator label floats over.
    /// </summary>
    static void Build(int level, string tag, float half, float sun_intensity, Vector3[] entrances, Vector3[] trees,
        Vector3[] zones, Spot[] spots, string label)
    {
        // LoadControllers receives every reference built below (camera, sun, points, parents and
        // loaders), so it is created first.
        var contr = Make.Obj("LoadControllers").AddComponent<LoadControllers>();
        contr.level = level;
        contr.level_tag = tag;

        // The level's own camera and loading screen go away when Game's MainController destroys it.
        var cam = Make.Obj("Level Camera", (Transform)null, new Vector3(0, 30, -10));
        cam.AddComponent<Camera>();
        contr.camera_to_destroy = cam;
        // The loading canvas is parented to the level camera, so it goes along with
        // camera_to_destroy.
        contr.loading_screen = LoadingScreen(cam.transform);

        // The ground box is 1 unit thick and centred at y = -.5, so its top is at y = 0, where
        // spots and points sit. With half 20 it spans -20..20 on x and z.
        var ground = Make.Box("Ground", null, new Vector3(0, -.5f, 0), new Vector3(half * 2, 1, half * 2)).gameObject;
        ground.layer = Prefabs.GroundLayer;
        // Clicks on the ground and on the water reach the controller through EventTrigger entries.
        Make.Trigger(ground, EventTriggerType.PointerClick, d => contr.GroundClick());
        // This is the width of each water strip. The North and South strips are widened by 2w to
        // cover the corners, while East and West span only the island's length, so the four strips
        // meet without overlap. With half 20, North spans x -50..50 and z 20..50, and East spans x
        // 20..50 and z -20..20.
        float w = 30;
        var waters = new[]
        {
            Tuple.Create("Water North", new Vector3(0, -.5f, half + w / 2), new Vector3(half * 2 + w * 2, 1, w)),
            Tuple.Create("Water South", new Vector3(0, -.5f, -half - w / 2), new Vector3(half * 2 + w * 2, 1, w)),
            Tuple.Create("Water East", new Vector3(half + w / 2, -.5f, 0), new Vector3(w, 1, half * 2)),
            Tuple.Create("Water West", new Vector3(-half - w / 2, -.5f, 0), new Vector3(w, 1, half * 2)),
        };
        foreach (var wt in waters)
        {
            var water = Make.Box(wt.Item1, null, wt.Item2, wt.Item3).gameObject;
            // The tag and the water layer (1 << 4, Prefabs.WaterMask) mark these boxes for
            // anything that looks water up by tag or mask.
            water.tag = "Water";
            water.layer = Prefabs.WaterLayer;
            Make.Trigger(water, EventTriggerType.PointerClick, d => contr.WaterClick());
        }

        // Terrain extends from its corner, so it is placed at (-half, 0, -half) to cover the same
        // -half..half square as the ground.
        var terrain = Make.Obj("Terrain", (Transform)null, new Vector3(-half, 0, -half)).AddComponent<Terrain>();
        terrain.terrainData = new TerrainData();
        terrain.terrainData.size = new Vector3(half * 2, 10, half * 2);

        var sun = Make.Obj("Sun", (Transform)null, new Vector3(0, 20, 0));
        sun.transform.eulerAngles = new Vector3(50, -30, 0);
        contr.sun = sun.AddComponent<Light>();
        contr.sun.intensity = sun_intensity;

        // points[i] is the transform for entrance i; index 0 is named "Start Point".
        var points = new Transform[entrances.Length];
        for (int i = 0; i < entrances.Length; i++)
            points[i] = Make.Obj(i == 0 ? "Start Point" : "Entrance Point " + i, (Transform)null, entrances[i]).transform;
        contr.default_player_position = points;

        // One spawn zone per enemy kind (zones[i] spawns Prefabs.Enemies[i]), so both kinds are always there.
        for (int i = 0; i < zones.Length; i++)
        {
            // zones.Length must not exceed Prefabs.Enemies.Length, which is two, or this index
            // throws.
            var e = Prefabs.Enemies[i];
            var zone = Make.Obj(e.Name + " Zone", (Transform)null, zones[i]).AddComponent<SpawnZone>();
            zone.source = new List<Enemy> { e };
            // Cowards (the Rabbit) keep up to two alive and the others (the Wolf) one. Each zone
            // respawns after 30 seconds and spawns only on the ground layer.
            zone.max_count = e.is_coward ? 2 : 1;
            zone.respawn_time = 30;
            zone.spawn_allow_layers = Prefabs.GroundMask;
            // A 6 by 1 by 6 box is added as the zone's child, centred on it.
            Make.Box(e.Name + " Area", zone.gameObject, Vector3.zero, new Vector3(6, 1, 6));
        }

        contr.enemy_parent = Make.Obj("Enemies").transform;
        contr.realtime_scene_objects = Make.Obj("World").transform;

        contr.tree_loader = Make.Obj("Trees").AddComponent<TreeLoader>();
        // Trees are parented under the TreeLoader and numbered from 1.
        for (int i = 0; i < trees.Length; i++)
            Place(Prefabs.Tree, "Tree " + (i + 1), trees[i], contr.tree_loader.transform);

        contr.default_scene_objects = Make.Obj("Default Objects").transform;
        InteractableObject labelled = null;
        foreach (var s in spots)
        {
            // Place instantiates a copy of the prefab, so setup changes only this instance.
            var io = Place(s.id, s.name, s.pos, contr.default_scene_objects);
            if (s.setup != null) s.setup(io);
            // If several spots carried the label name, the last one wins.
            if (s.name == label) labelled = io;
        }
        // The label floats 3 units above the object's pivot and shows the GameObject name, which
        // Place set to the spot name.
        if (labelled != null)
            Label(labelled.name, labelled.transform.position + Vector3.up * 3);

        // Job 33's test helper: prints every frame while active, so it waits switched off.
        var test = Make.Obj("Interface Null Test");
        // GetChild(0) is the first spot placed: the Rock in Level1 and Level2, and the Exit cave
        // in Level1A. The length check stops GetChild from throwing when there are no spots.
        test.AddComponent<testInterfaceNull>().io = spots.Length > 0 ? contr.default_scene_objects.GetChild(0).GetComponent<InteractableObject>() : null;
        test.SetActive(false);
    }

    static InteractableObject Place(int id, string name, Vector3 pos, Transform parent)
    {
        // The prefab at index id - 1 is copied, because item ids start at 1.
        var go = UnityEngine.Object.Instantiate(Prefabs.Items[id - 1].gameObject);
        go.name = name;
        // The world position is set after parenting, so pos is in world coordinates whatever the
        // parent's transform is.
        go.transform.SetParent(parent, false);
        go.transform.position = pos;
        return go.GetComponent<InteractableObject>();
    }

    static LoadingScreen LoadingScreen(Transform parent)
    {
        var canvas = Make.Canvas("Loading Canvas", parent);
        var go = Make.Ui("Loading Screen", canvas.gameObject);
        go.AddComponent<CanvasGroup>();
        var ls = go.AddComponent<LoadingScreen>();
        Make.Image("Loading Back", go);
        ls.fill_bar = Make.Image("Loading Bar", go);
        ls.tip_label = Make.Text("Tip", go);
        ls.percent_label = Make.Text("Percent", go);
        ls.tips = new[] { "Click the ground to walk", "Eat to keep your hunger up", "Craft tools at the workbench", "Sleep in a bed to skip the night" };
        // The screen starts hidden; the controller holds it through loading_screen.
        go.SetActive(false);
        return ls;
    }

    /// <summary>An Indicator label (three pieces and a text) over an object.</summary>
    static void Label(string text, Vector3 pos)
    {
        var go = Make.Obj(text + " Label", (Transform)null, pos);
        // Adds three sprite pieces (left, middle and right) plus a TextMesh child, the parts the
        // Indicator is given.
        foreach (var piece in new[] { "_left", "_mid", "_right" })
            Make.Obj(piece, go).AddComponent<SpriteRenderer>();
        var tm = Make.Obj("_textM", go);
        tm.AddComponent<TextMesh>().text = text;
        tm.AddComponent<MeshRenderer>();
        var ind = go.AddComponent<Indicator>();
        ind.Text = text;
        // The label uses a base x scale of 1 and a width multiplier of .3, anchored at the middle.
        ind.BaseScaleX = 1;
        ind.WidthMultipler = .3f;
        ind.anchor = Indicator.Anchor.mid;
        // Laid out as the saved scene is, by the editor's OnValidate (which runs before Awake).
        go.SendMessage("OnValidate");
    }
}
