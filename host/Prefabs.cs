// The host's prefabs: the items (Resources "Items/ITEM<id>"), the enemies and the effects, built as assets.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;

static class Prefabs
{
    // Item ids, consecutive from 1 (IOCollection loads ITEM1, ITEM2... until one is missing).
    public const int Wood = 1, Stone = 2, Axe = 3, Berries = 4, FishingRod = 5, Fish = 6, Chest = 7, Workbench = 8,
        Tree = 9, Rock = 10, Bed = 11, Door = 12, Cave = 13, FortuneStone = 14, Tnt = 15, GardenBed = 16, Tomato = 17,
        Bow = 18, Arrow = 19, Map = 20, Coin = 21, Torch = 22, Meat = 23;

    // Layers of the host's scenes.
    public const int WaterLayer = 4, GroundLayer = 8;
    /// <summary>
    /// Each mask is built from a layer number: GroundMask is 1 &lt;&lt; 8 = 256 and WaterMask is 1
    /// &lt;&lt; 4 = 16. ObjectsMask, 1, covers layer 0 only.
    /// </summary>
    public static LayerMask GroundMask { get { return 1 << GroundLayer; } }
    public static LayerMask WaterMask { get { return 1 << WaterLayer; } }
    public static LayerMask ObjectsMask { get { return 1; } }

    /// <summary>
    /// Items[id - 1] is the item with that id; Build fills this array.
    /// </summary>
    public static InteractableObject[] Items;   // by id - 1
    public static Enemy[] Enemies;              // Wolf (id 1, aggressive), Rabbit (id 2, coward)
    public static GameObject MapIcon;
    public static CraftRecipe[] Recipes;
    /// <summary>
    /// These recipe ids, 1, 2, 4, 6, 7 and 8, make the Axe, Fishing rod, Workbench, Arrow, Torch
    /// and Coin.
    /// </summary>
    public static int[] DefaultRecipes = { 1, 2, 4, 6, 7, 8 };

    public static void Register()
    {
        // The flag is reset in finally, so it is cleared even if Build throws.
        Engine.MakingAssets = true;
        try { Build(); }
        finally { Engine.MakingAssets = false; }
    }

    static void Build()
    {
        var items = new List<InteractableObject>();
        // Each call assigns the next id, items.Count + 1, so the order of the item(...) calls
        // below must match the id constants. Wood, made first, gets 1; Meat, made last, gets 23.
        Func<string, Vector3, InteractableObject> item = (name, size) =>
        {
            var io = NewItem(items.Count + 1, name, size);
            items.Add(io);
            return io;
        };

        item("Wood", new Vector3(1, .3f, .3f)).is_collectable = true;
        item("Stone", Vector3.one * .4f).is_collectable = true;
        // Tool takes durability, range, enemy damage and fishing damage in that order. The axe has
        // durability 50, range 2 and damage 6; the fishing rod has durability 1000, range 3,
        // damage 2 and fishing 1.
        Tool(item("Axe", new Vector3(.3f, 1, .3f)), 50, 2, 6, 0);
        // Food takes the hunger current and max values, then the hp current and max values.
        // Berries give hunger 10 of 20 and hp 0 of 5.
        Food(item("Berries", Vector3.one * .4f), 10, 20, 0, 5);
        Tool(item("Fishing rod", new Vector3(.2f, 1.5f, .2f)), 1000, 3, 2, 1);
        Food(item("Fish", new Vector3(.6f, .2f, .3f)), 20, 30, 5, 10);

        var chest = item("Chest", new Vector3(1, .8f, .8f));
        Building(chest);
        // Building sets is_collectable, so this line must come after it to keep the chest
        // non-collectable. A chest holds up to 8 loot entries.
        chest.is_collectable = false;
        chest.is_container = true;
        chest.loot_info.max_size = 8;

        var bench = item("Workbench", new Vector3(2, 1, 1));
        Building(bench);
        bench.is_workspace = true;
        // The workbench offers recipes 1 through 12, every recipe that Recipes defines.
        bench.craft_recipes_id = Enumerable.Range(1, 12).ToList();

        var tree = item("Tree", new Vector3(1, 4, 1));
        tree.is_obstacle = tree.is_gatherable = true;
        // A tree has 10 HP, and gathering it drops three Wood.
        tree.MaxHP = tree.HP = 10;
        tree.gather_info.type = AttackType.ENEMY;
        tree.gather_info.drop = new List<int> { Wood, Wood, Wood };
        // The fallen tree is a plain object, not an item: it has no id and is not in Items. The
        // tree's Tree_effect points to it, both use a 90-degree x rotation and the ground mask,
        // and the fallen one is given 5 as its time_to_destroy.
        var fallen = Make.Obj("Fallen Tree");
        Model(fallen, new Vector3(1, 4, 1));
        var fallen_effect = fallen.AddComponent<Tree_effect>();
        fallen_effect.add_rotation = new Vector3(90, 0, 0);
        fallen_effect.ground_mask = GroundMask;
        fallen_effect.time_to_destroy = 5;
        var tree_effect = tree.gameObject.AddComponent<Tree_effect>();
        tree_effect.destroyed_prefab = fallen;
        tree_effect.add_rotation = fallen_effect.add_rotation;
        tree_effect.ground_mask = GroundMask;

        var rock = item("Rock", new Vector3(2, 1.5f, 2));
        rock.is_obstacle = rock.is_gatherable = true;
        // A rock has 6 HP and drops one Stone.
        rock.MaxHP = rock.HP = 6;
        rock.gather_info.type = AttackType.ENEMY;
        rock.gather_info.drop = new List<int> { Stone };
        rock.gameObject.AddComponent<Mine_effect>();

        var bed = item("Bed", new Vector3(1, .5f, 2));
        Building(bed);
        // The bed gets one Sleep option with the sleep icon, with only_one false so it is shown as
        // a button.
        Options(bed, false, "Sleep:sleep");

        var door = item("Door", new Vector3(1, 2, .2f));
        Building(door);
        // The door gets two options shown as buttons. Its Animator is the one that ClosedDoor in
        // LevelScenes sets "Closed" on.
        Options(door, false, "OpenDoor:open", "RotateObject:rotate");
        door.gameObject.AddComponent<Animator>();
        door.gameObject.AddComponent<NavMeshObstacle>();

        var cave = item("Cave", new Vector3(2, 2, 1));
        cave.is_obstacle = true;
        Options(cave, true, "GoToCave:cave");
        // only_one true runs GoToCave as the cave's single action. The default "A" tag is
        // overwritten on each placed cave.
        cave.gameObject.AddComponent<Cave_effect>().level_tag = "A";

        var fortune = item("Fortune stone", new Vector3(1, 1.5f, 1));
        fortune.is_obstacle = true;
        Options(fortune, true, "Fortune:fortune");

        var tnt = item("TNT", Vector3.one * .6f);
        // TNT is collectable, attackable and a building, with a single HP.
        tnt.is_collectable = tnt.is_attackable = tnt.is_building = true;
        tnt.MaxHP = tnt.HP = 1;
        var charge = Make.Obj("TNT Charge");
        Model(charge, Vector3.one * .6f);
        var blast = Make.Obj("Blast");
        blast.AddComponent<Light>().intensity = 8;
        var tnt_effect = tnt.gameObject.AddComponent<TNT_Effect>();
        var charge_effect = charge.AddComponent<TNT_Effect>();
        // The placed TNT and its charge share the same charge object, blast light and 3-second
        // time to explode.
        foreach (var t in new[] { tnt_effect, charge_effect })
        {
            t.exlosive = charge;
            t.explosion = blast;
            t.time_to_explode = 3;
        }

        var garden = item("Garden bed", new Vector3(2, .3f, 1));
        Building(garden);
        // Tomato is made right after the garden bed, keeping ids 16 and 17. The bed grows it with
        // a time_to_grow of 120.
        var tomato = item("Tomato", Vector3.one * .3f);
        Food(tomato, 15, 25, 0, 5);
        var growth = garden.gameObject.AddComponent<GardenBed>();
        growth.product = tomato;
        growth.time_to_grow = 120;

        var bow = item("Bow", new Vector3(.2f, 1, .2f));
        Tool(bow, 30, 8, 15, 0);
        // The bow consumes Arrow (id 19), named by its constant before the Arrow item is created.
        bow.equipable_info.consumable_item = Arrow;
        var arrow = item("Arrow", new Vector3(.1f, .1f, .8f));
        arrow.is_collectable = true;
        arrow.gameObject.AddComponent<Projective>();

        item("Map", new Vector3(.5f, .1f, .5f)).is_collectable = true;
        item("Coin", Vector3.one * .2f).is_collectable = true;

        var torch = item("Torch", new Vector3(.2f, .8f, .2f));
        Tool(torch, 100, 1, 3, 0);
        torch.gameObject.AddComponent<TorchScript>();
        // The flame light sits half a unit up on the torch, with intensity 1.
        Make.Obj("Flame", torch.transform, Vector3.up * .5f).AddComponent<Light>().intensity = 1;

        Food(item("Meat", Vector3.one * .4f), 25, 40, 0, 10);

        Items = items.ToArray();
        // The key "Items/ITEM" + (i + 1) equals the item's ID as set by NewItem.
        for (int i = 0; i < Items.Length; i++)
            Resources.Add("Items/ITEM" + (i + 1), Items[i].gameObject);

        // Recipe takes id, result, reward and then components, listing each unit separately.
        // Recipe 1 makes an Axe from two Wood and one Stone, for a reward of 10.
        Recipes = new[]
        {
            Recipe(1, Axe, 10, Wood, Wood, Stone),
            Recipe(2, FishingRod, 10, Wood, Wood),
            Recipe(3, Chest, 15, Wood, Wood, Wood, Wood),
            Recipe(4, Workbench, 15, Wood, Wood, Wood, Stone),
            Recipe(5, Bow, 15, Wood, Wood, Wood),
            Recipe(6, Arrow, 5, Wood, Stone),
            Recipe(7, Torch, 5, Wood, Wood),
            Recipe(8, Coin, 5, Stone, Stone, Stone),
            Recipe(9, GardenBed, 15, Wood, Wood, Stone),
            Recipe(10, Tnt, 20, Stone, Stone, Wood),
            Recipe(11, Bed, 20, Wood, Wood, Wood, Wood, Wood),
            Recipe(12, Door, 15, Wood, Wood, Wood),
        };

        // Order matters: Enemies[0], the Wolf, and Enemies[1], the Rabbit, are what zones[0] and
        // zones[1] spawn in LevelScenes. The arguments are id, name, icon, coward, hp, damage, xp
        // and loot ids, so the Wolf has 30 hp, 5 damage, 25 xp and drops two Meat.
        Enemies = new[]
        {
            NewEnemy(1, "Wolf", "wolf", false, 30, 5, 25, Meat, Meat),
            NewEnemy(2, "Rabbit", "rabbit", true, 10, 0, 10, Meat),
        };

        MapIcon = Make.Image("Map Icon", (GameObject)null).gameObject;

        var info = ScriptableObject.CreateInstance<ItemsInfo>();
        info.name = "ItemsInfo";
        info.objects = Items.ToList();
        // There is one entry per recipe, in order, holding the item it makes: the Axe first and
        // the Door last.
        info.recipes = Recipes.Select(r => Items[r.result_item_id - 1]).ToList();
        Resources.Add("Data/ItemsInfo", info);
    }

    static InteractableObject NewItem(int id, string name, Vector3 size)
    {
        var go = Make.Obj(name);
        Model(go, size);
        go.AddComponent<EventTrigger>();
        var io = go.AddComponent<InteractableObject>();
        io.ID = id;
        io.io_name = name;
        // The icon is the sprite "ITEM" + id, or a blank placeholder of that name when none is
        // found.
        io.icon = Make.Sprite("ITEM" + id);
        io.is_selectable = true;
        return io;
    }

    /// <summary>A box collider (its bottom at the pivot) and a renderer with its own material.</summary>
    public static void Model(GameObject go, Vector3 size)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        // The centre is raised by half the height so the box sits on the pivot. A tree of height 4
        // gets centre y 2 and spans 0..4.
        box.center = Vector3.up * size.y / 2;
        go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
    }

    static void Building(InteractableObject io)
    {
        io.is_collectable = io.is_building = io.is_obstacle = true;
    }

    static void Tool(InteractableObject io, float durability, float range, float damage, float fishing)
    {
        io.is_collectable = io.is_equipable = true;
        var info = new EquipableItemInfo();
        info.durability = info.max_durability = durability;
        info.has_durability = true;
        info.effective_range = range;
        info.attack_cd = 1;
        // First throws if damage_values has no entry of that type, so the info's default list must
        // hold ENEMY and FISHING entries.
        info.damage_values.First(x => x.type == AttackType.ENEMY).value = damage;
        info.damage_values.First(x => x.type == AttackType.FISHING).value = fishing;
        info.in_hand_position = new Vector3(0, .2f, .3f);
        io.equipable_info = info;
    }

    static void Food(InteractableObject io, float hunger_min, float hunger_max, float hp_min, float hp_max)
    {
        io.is_collectable = io.is_consumable = true;
        io.consumable_info.consume_stats.Add(NewStat("hunger", hunger_min, hunger_max));
        // Every Food call here passes an hp_max above 0, so each one also adds an hp stat.
        if (hp_max > 0)
            io.consumable_info.consume_stats.Add(NewStat("hp", hp_min, hp_max));
    }

    public static Stat NewStat(string name, float current, float max)
    {
        var s = new Stat();
        s.name = name;
        s.MaxValue = max;
        s.CurrentValue = current;
        return s;
    }

    /// <summary>Options as "Method:icon"; only_one runs the first one without showing buttons.</summary>
    static void Options(InteractableObject io, bool only_one, params string[] options)
    {
        var adv = io.gameObject.AddComponent<AdvancedIOOptions>();
        foreach (var o in options)
        {
            // p[0] is the method name and p[1] the icon sprite name; an option without ':' throws
            // at p[1].
            var p = o.Split(':');
            adv.options.Add(new AdvancedOption { MethodName = p[0], Icon = Make.Sprite(p[1]), OnlyOneAction = only_one });
        }
    }

    static CraftRecipe Recipe(int id, int result, int reward, params int[] components)
    {
        return new CraftRecipe { ID = id, result_item_id = result, reward = reward, components_id = components };
    }

    static Enemy NewEnemy(int id, string name, string icon, bool coward, float hp, float damage, int xp, params int[] loot)
    {
        var go = Make.Obj(name);
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(.8f, 1, 1.5f);
        box.center = Vector3.up * .5f;
        go.AddComponent<EventTrigger>();
        go.AddComponent<AudioSource>();
        var agent = go.AddComponent<NavMeshAgent>();
        // The agent is created disabled, at the passive speed of 1.5. active_speed is 5 for
        // cowards and 3.5 otherwise.
        agent.enabled = false;
        var e = go.AddComponent<Enemy>();
        e.ID = id;
        e.Name = name;
        e.Icon = Make.Sprite(icon);
        e.target_find_distance = 8;
        e.target_miss_time = 5;
        e.attack_range = 2;
        e.attack_damage = damage;
        e.passive_speed = 1.5f;
        e.active_speed = coward ? 5 : 3.5f;
        agent.speed = e.passive_speed;
        e.is_coward = coward;
        // Coward and aggressive are always opposite.
        e.is_agressive = !coward;
        e.max_hp = e.current_hp = hp;
        e.xp = xp;
        e.water_mask = WaterMask;
        e.random_sounds = new AudioClip[0];
        // The loot size equals the number of ids, with only_get set. Here each IORef is built from
        // the id itself.
        e.loot_info = new LootV2 { max_size = loot.Length, only_get = true };
        foreach (int l in loot)
            e.loot_info.list.Add(new IORef(l));
        e.find_zone = Make.Obj("Find Zone", go).AddComponent<SpriteRenderer>();
        e.target_zone = Make.Obj("Target Zone", go).AddComponent<SpriteRenderer>();

        // The model carries the Animator, so its clip events reach NPCAnimations there.
        var model = Make.Obj("Model", go);
        model.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        var anim = model.AddComponent<Animator>();
        anim.clips = new List<AnimationClip>
        {
            Make.Clip("StartAttack", 1, "InAttackRange", "Attack", .5f, "AttackEnded", 1f),
            Make.Clip("Damaged", .3f, null),
            Make.Clip("Death", 1, null),
        };
        e.anim = anim;
        var npc = model.AddComponent<NPCAnimations>();
        npc.attack_types = 2;
        model.AddComponent<NPCDestructor>();
        return e;
    }
}
