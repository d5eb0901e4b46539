/*
 * Runs one level scene. Awake takes the scene's LoadControllers references, hands them to the
 * sub-controllers, initialises those controllers in a fixed order, and then restores or builds the
 * level's save data in StaticData. Ground, water, object and enemy clicks each build a list of
 * AdvancedOption actions. They also set player.destiny, so the chosen action runs once the player
 * reaches the target. Gathering and fishing run as coroutines held in crt_process, where
 * BreackProcess can stop them. XP from crafting, in-game hours and ads goes through AddXP to
 * player_frame, and StaticData is saved on a timer and on quit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class MainController : MonoBehaviour
{
    /// <summary>
    /// Set at the start of Awake. LoadLevel later reaches the player through it while Awake is
    /// still running.
    /// </summary>
    public static MainController Instance;
    [Header("Controllers")]
    public PlayerScript player;
    public Camera main_camera;
    public InteractionController inter_controller;
    
    public IOCollection io_collection;
    public CraftMenu craft_menu;
    public LootableContainer container_menu;
    public EnemyController enemy_controller;

    public PlayerFrame player_frame;
    public TimeController time_controller;

    public OverlayController overlay;
    public WeatherController weather_controller;
    public Tutorial.TutorialController tutor;

    [Header("General")]
    public Transform default_content_parent;
    public LayerMask path_serch_layer_allowed;
    /// <summary>
    /// Item ids for fishing catches. One is drawn uniformly at random per catch, so the array must
    /// not be empty.
    /// </summary>
    public int[] fishing_results_id;
    /// <summary>
    /// Moved to the clicked water point so the fishing option buttons are anchored there.
    /// </summary>
    public Transform fishing_transform;
    public Text coins;
    public int total_xp = 0;
    [HideInInspector] public int total_xp_this_try = 0;
    [HideInInspector] public int total_hours_this_try = 0;

    /// <summary>
    /// Holds only the most recent long action (gather or fishing). BreackProcess can stop this
    /// coroutine and no other.
    /// </summary>
    private Coroutine crt_process;
    /// <summary>
    /// A HighlightScript component added to the selected object. Destroying it removes only the
    /// highlight, not the object.
    /// </summary>
    private HighlightScript highlighted_object;

    /// <summary>
    /// Read once when crt_SaveTimer starts, so changing it later does not change the save interval.
    /// </summary>
    public float save_timer = 60;

    public event Action<IORef> OnGather;
    public event Action OnSleep;
    
    void Awake()
    {
        Instance = this;

        if (!Translator.Loaded)
        {
            Translator.Init(Languages.Ru);
        }

        // The scene must contain a LoadControllers. Otherwise contr is null and the next line
        // throws.
        var contr = FindObjectOfType<LoadControllers>();
        StaticData.LevelID = contr.level;
        // The highest level only ever rises: entering level 3 after reaching 5 leaves it at 5.
        if (StaticData.LevelID > StaticData.HigestLevel)
        {
            StaticData.HigestLevel = StaticData.LevelID;
        }
        StaticData.LevelTag = contr.level_tag;

        default_content_parent = contr.default_scene_objects;
        enemy_controller.parent = contr.enemy_parent;
        io_collection.world = contr.realtime_scene_objects;

        // StaticData.Entrance indexes the spawn points and must be in range for this level.
        player.transform.position = contr.default_player_position[StaticData.Entrance].position;

        time_controller.is_underground = StaticData.LevelTag == "Underground";
        // Underground levels get no sun light at all.
        time_controller.light = StaticData.LevelTag == "Underground" ? null : contr.sun;

        Destroy(contr.camera_to_destroy);
        contr.OnGroundClick += GroundClick;
        contr.OnWaterClick += WaterClick;
        // LoadLevel, called further down, builds and looks up objects through IOCollection, so the
        // collection is initialised before it.
        io_collection.Init();
        AdvancedIOOptions.Init();
        player.Init();
        inter_controller.Init();
        craft_menu.Init(player.backpack);
        craft_menu.OnCraft += OnCraft;
        container_menu.Init(player.backpack);
        enemy_controller.Init(player.transform);
        enemy_controller.MassSpawn();
        time_controller.Init();
        time_controller.OnHourPlayed += OnHourLeft;
        if (!StaticData.loaded)
        {
            StaticData.Init();
        }
        // Runs after the enemy spawn and before player_frame.Init, and it sets total_xp from
        // StaticData.XPOnStart.
        LoadLevel();
        if (contr.tree_loader != null)
        {
            contr.tree_loader.Init();
        }
        player_frame.Init(DefaultValues.XPValues, StaticData.XPOnStart);
        player_frame.OnLevelUp += OnLvlUp;
        tutor.current_state = StaticData.level_data.tutor_state;
        // The tutorial runs only on level 1, and only while the saved state index is below the
        // number of states. A tutor_value of -2 makes the state show its own full count; for
        // example, state 2 with -2 shows states[2].count, while a saved value of 3 shows 3.
        if (StaticData.level_data.tutor_state < tutor.states.Count && StaticData.LevelID == 1)
        {
            tutor.Init();
            tutor.states[tutor.current_state].ShowMessage(StaticData.level_data.tutor_value == -2 ? tutor.states[tutor.current_state].count : StaticData.level_data.tutor_value);
        }
        if (!Translator.Loaded)
        {
            Translator.Init(Languages.Ru);
        }
        weather_controller.Init();
        // Time.timeScale is static and outlives scene loads, so it is reset here before the timed
        // coroutines start.
        Time.timeScale = 1;
        DailyBonusCheck();
        StartCoroutine(crt_SaveTimer());
        // Cleared once the level is loaded, so the flag affects only this load.
        AdvancedIOOptions.load_cave = false;
        Instance.coins.text = StaticData.Coins.ToString();
    }

    /// <summary>
    /// Compares today's date, formatted as a local short date string, with the stored one. Any
    /// difference shows the bonus window, not just a later day.
    /// </summary>
    void DailyBonusCheck()
    {
        string now = DateTime.Now.Date.ToShortDateString();
        if (now != StaticData.level_data_v2.date)
        {
            SpecialUIController.Instance.Show("bonus");
        }
    }

    /// <summary>
    /// Walks the player to within 2 units of point and then calls WindowController.Drop. The flag
    /// set first stops the walk if the player touches water.
    /// </summary>
    public void Drop(Vector3 point)
    {
        player.brake_action_on_water_collision = true;
        player.destiny.Set(point, 2, ()=>{ WindowController.Drop(); });
        player.UpdateDestination();
    }

    /// <summary>
    /// When nothing on the allowed layers is hit, the returned RaycastHit has a null collider.
    /// </summary>
    RaycastHit MouseRaycast()
    {
        RaycastHit hit;
        Ray ray = main_camera.ScreenPointToRay(Input.mousePosition);
        Physics.Raycast(ray, out hit, float.PositiveInfinity, path_serch_layer_allowed);
        return hit;
    }

    /// <summary>
    /// Stops any running gather or fishing first. The fishing option appears only when the clicked
    /// collider is tagged Water and the equipped item deals fishing damage above zero; otherwise no
    /// menu is shown.
    /// </summary>
    public void WaterClick()
    {
        BreackAll();
        RaycastHit hit = MouseRaycast();
        List<AdvancedOption> options = new List<AdvancedOption>();
        if (hit.collider.CompareTag("Water") && player.EquipedItem.equipable_info.GetDamage(AttackType.FISHING) > 0)
        {
            fishing_transform.position = hit.point;
            options.Add(new AdvancedOption()
            {
                MethodName = "Fishing",
                Icon = DefaultValues.Sprites["fishing"],
                Method = () =>
                {
                    player.brake_action_on_water_collision = true;
                    // The lambda captures hit, so the player walks to the clicked point and
                    // fishing starts there once it is within CurrentRange.
                    player.destiny.Set(hit.point, player.CurrentRange, () =>
                        {
                            player.StartFishing(hit.point);
                            crt_process = StartCoroutine(crt_Fishing());
                        });
                }
            });
            inter_controller.Show(options.ToArray(), fishing_transform);
        }
    }

    /// <summary>
    /// Clicks on non-selectable objects are ignored. Otherwise the current action stops, the old
    /// highlight moves to this object, and the player walks toward it before the option menu
    /// appears.
    /// </summary>
    public void IOClick(InteractableObject io)
    {
        if (!io.is_selectable)
            return;
        BreackAll();
        inter_controller.HideButtons();
        if (highlighted_object != null)
            Destroy(highlighted_object);
        highlighted_object = io.gameObject.AddComponent<HighlightScript>();
        highlighted_object.Draw();
        // Attackable objects are approached to the equipped item's effective range, all others to
        // 2 units.
        float range = io.is_attackable ? player.EquipedItem.equipable_info.effective_range : 2;
        if (io.HasAdvancedOptions)
        {
            // The first option flagged OnlyOneAction skips the menu: the player walks up and runs
            // it directly. Any later flagged options are ignored.
            AdvancedOption only_one_action_option = null;
            foreach (var op in io.AdvancedOptions)
            {
                if (op.OnlyOneAction)
                {
                    only_one_action_option = op;
                    break;
                }
            }
            if (only_one_action_option != null)
            {
                player.destiny.Set(io.transform, range, () =>
                {
                    only_one_action_option.Method();
                });
                player.UpdateDestination();
                return;
            }
        }
        // Options are listed in a fixed order: craft, attack, gather, inspect, pick up, then the
        // object's own options. An attackable, gatherable container therefore shows Attack,
        // Gather, Inspect.
        List<AdvancedOption> options = new List<AdvancedOption>();
        if (io.is_workspace)
        {
            options.Add(new AdvancedOption()
            {
                MethodName = "Craft",
                Icon = DefaultValues.Sprites["inspect"],
                Method = () => { craft_menu.Show(IOCollection.GetRecipe(io.craft_recipes_id.ToArray())); }
            });
        }
        if (io.is_attackable)
        {
            options.Add(new AdvancedOption()
            {
                MethodName = "Attack",
                Icon = DefaultValues.Sprites["attack"],
                Method = () =>
                {
                    Attack(io);
                    inter_controller.ShowCard(io, io.icon, io.io_name);
                }
            });
        }
        if (io.is_gatherable)
        {
            options.Add(new AdvancedOption()
            {
                MethodName = "Gather",
                Icon = DefaultValues.Sprites["gather"],
                Method = () => { Gather(io); }
            });
        }
        if (io.is_container)
        {
            options.Add(new AdvancedOption()
            {
                MethodName = "Inspect",
                Icon = DefaultValues.Sprites["inspect"],
                Method = () => { Inspect(io.LootInfo, io.io_name); }
            });
        }
        if (io.is_collectable)
        {
            options.Add(new AdvancedOption()
            {
                MethodName = "Pick up",
                Icon = DefaultValues.Sprites["pick"],
                Method = () => { PickUp(io); }
            });
        }
        if (io.HasAdvancedOptions)
        {
            options.AddRange(io.AdvancedOptions);
        }
        // The card is shown at once and shown again on arrival, alongside the buttons.
        inter_controller.ShowCard(io, io.icon, io.io_name);
        player.destiny.Set(io.transform, range,
            () =>
            {
                inter_controller.Show(options.ToArray(), io.transform);
                inter_controller.ShowCard(io, io.icon, io.io_name);
            });
        player.UpdateDestination();
    }

    /// <summary>
    /// Unlike IOClick, this stops nothing and does not walk: the menu opens at once. A dead enemy
    /// offers only Inspect, a living one only Attack.
    /// </summary>
    public void EnemyClick(Enemy enemy)
    {
        List<AdvancedOption> options = new List<AdvancedOption>();
        if (enemy.Dead)
        {
            options.Add(new AdvancedOption()
            {
                MethodName = "Inspect",
                Icon = DefaultValues.Sprites["inspect"],
                Method = () => { Inspect(enemy.LootInfo, enemy.Name); }
            });
        }
        else
        {
            options.Add(new AdvancedOption()
            {
                MethodName = "Attack",
                Icon = DefaultValues.Sprites["attack"],
                Method = () =>
                {
                    Attack(enemy);
                    inter_controller.ShowCard(enemy, enemy.Icon, enemy.Name);
                }
            });
        }
        inter_controller.Show(options.ToArray(), enemy.transform);
        inter_controller.ShowCard(enemy, enemy.Icon, enemy.Name);
    }

    /// <summary>
    /// Repeats the MouseRaycast steps inline. The current action is already broken off before a
    /// miss or a water hit returns, so such clicks still cancel it.
    /// </summary>
    public void GroundClick()
    {
        BreackAll();
        RaycastHit hit;
        var ray = main_camera.ScreenPointToRay(Input.mousePosition);
        Physics.Raycast(ray, out hit, float.PositiveInfinity, path_serch_layer_allowed);
        if (!hit.collider || hit.collider.CompareTag("Water"))
            return;
        inter_controller.Hide();
        player.destiny.Set(hit.point);
        player.UpdateDestination();
    }

    void OnLvlUp(int level)
    {
        // The translated prefix is followed by the level number, for example "Level Up: 4".
        MessageQueue.Add(new Message(Translator.Translate("Level Up: ") + level));
        Ads.instance.ShowAds();

        (SpecialUIController.Instance.Show("level_up") as LevelUpWindow).SetLevel(level);
    }

    void OnCraft(CraftRecipe recipe)
    {
        AddXP(recipe.reward);
    }

    void OnKill(Enemy enemy)
    {
        AddXP(enemy.xp);
    }
    /// <summary>
    /// Called once per in-game hour. Past 120 and past 168 hours each reports its own achievement.
    /// </summary>
    void OnHourLeft()
    {
        AddXP(time_controller.xp_per_hour);
        // Starts at 0 each time the scene loads, because nothing here reads it from save data.
        total_hours_this_try++;
        if (total_hours_this_try > 120 && Social.localUser.authenticated)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_HOURS", 100,
                    delegate(bool success) { });
        }

        if (total_hours_this_try > 168 && Social.localUser.authenticated)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_HOURS_168", 100,
                delegate(bool success) { });
        }
    }
    public void Add25PercentXP()
    {
        if (Ads.instance.ShowRewAds())
        {
            // Integer division: a threshold of 250 gives 62 XP. XP is added only when ShowRewAds
            // returns true.
            AddXP(player_frame.CurrentLvlXPTrashold/4);
        }
    }
    /// <summary>
    /// A single gain updates the lifetime total, the per-run total and the frame's level progress
    /// together.
    /// </summary>
    public void AddXP(int xp)
    {
        total_xp += xp;
        total_xp_this_try += xp;
        player_frame.AddXP(xp);
    }

    /// <summary>
    /// The player walks to within 2 units, and only then does the gather loop start and go into
    /// crt_process.
    /// </summary>
    void Gather(InteractableObject io)
    {
        player.destiny.Set(io.transform, 2,
           () =>
           {
               crt_process = StartCoroutine(crt_Gather(io));
           });
        player.UpdateDestination();
    }

    void Attack(IDamagable damagable)
    {
        player.StartFight(damagable);
    }

    void PickUp(InteractableObject io)
    {
        inter_controller.Hide();
        player.destiny.Set(io.transform, 2,
           () =>
           {
               if (player.backpack.Add(new IORef(io)))
               {
                   // Unity defers Destroy until the end of the frame, so io can still be read by
                   // the calls that follow.
                   Destroy(io.gameObject);
                   MessageQueue.Add(new Message("added", io.icon));
                   IOCollection.PutInBag(io, player.backpack);
                   player.sounds.PlayAction("PickUp");
               }
               else
               {
                   // When the backpack refuses the item, the object stays in the world untouched.
                   MessageQueue.Add(new Message("Inventory full"));
               }
           });
        player.UpdateDestination();
    }

    /// <summary>
    /// Reuses the single container_menu. It is emptied, refilled from this loot and given loot as
    /// its owner, so later changes in the menu belong to this loot. The backpack opens alongside
    /// it.
    /// </summary>
    void Inspect(LootV2 loot, string owner)
    {
        LootableContainer menu = container_menu;
        menu.max_size = loot.max_size;
        menu.Drop();
        menu.Fill(loot.list.ToArray());
        menu.Open();
        menu.ovner_name.text = Translator.Translate(owner);
        menu.ovner = loot;

        player.backpack.Open();

    }

    /// <summary>
    /// The player stays inactive for the whole sleep animation. The Action1 event adds the sleep
    /// time and the end event frees the player and raises OnSleep; OverlayController clears each
    /// callback after it fires.
    /// </summary>
    public void Sleep()
    {
        player.inactive = true;
        overlay.Play("Sleep");
        overlay.AnimationEndAction = () =>
        {
            player.inactive = false;
            if (OnSleep != null)
            {
                OnSleep();
            }
        };
        overlay.AnimationAction1 = () =>
        {
            
            time_controller.AddTime(DefaultValues.SleepTime.Key, DefaultValues.SleepTime.Value);
        };
    }

    /// <summary>
    /// Clears the highlight and closes the menus before stopping the running action.
    /// </summary>
    public void BreackAll()
    {
        BreackSelection();
        BreackProcess();
        
    }

    public void BreackProcess()
    {
        if(crt_process != null)
            StopCoroutine(crt_process);
        // The default animation is restored even when no coroutine was running.
        player.SetDefaultAinmation();
    }

    public void BreackSelection()
    {
        if (highlighted_object != null)
            Destroy(highlighted_object);
        craft_menu.Close();
        container_menu.Close();
    }

    /// <summary>
    /// Hits the object until Unity reports it destroyed, which is when io compares equal to null.
    /// Each hit deals the equipped item's damage for the object's gather type, costs 1 durability
    /// if the item has durability, and waits the default item's attack cooldown.
    /// </summary>
    IEnumerator crt_Gather(InteractableObject io)
    {
        inter_controller.ShowCard(io, io.icon, io.io_name);
        player.LookAt(io.transform);
        // The first hit waits a frame, so crt_process holds this coroutine when a hit stops it.
        yield return null;
        while (io != null)
        {
            EquipableItemInfo item = player.EquipedItem.equipable_info;
            io.Gather(item.GetDamage(io.gather_info.type));
            player.anim.SetTrigger("Attack");
            if(player.EquipedItem.equipable_info.has_durability)
                player.DecreaseDurability(1);
            inter_controller.card.SetValue(io, false);
            yield return new WaitForSeconds(DefaultValues.default_equiped_item_info.attack_cd);
        }
        if (OnGather!=null)
        {
            OnGather(new IORef(io));
        }
        // Runs after the loop, so the gather event and the hidden menu happen only once the object
        // is gone.
        inter_controller.Hide();
    }

    /// <summary>
    /// Counts down TimeToCatchFish seconds with the bar showing the remaining fraction. Durability
    /// drops by 1 every second of it, whatever the frame rate.
    /// </summary>
    IEnumerator crt_Fishing()
    {
        inter_controller.HideButtons();
        float time_to_catch = DefaultValues.TimeToCatchFish;
        float timer = time_to_catch;
        // Exists only to give the card a name, an icon and an HP scale. The real progress is
        // pushed by fraction below.
        InteractableObject fishing_io =  new InteractableObject
        {
            HP = time_to_catch,
            MaxHP = time_to_catch,
            io_name = "Fishing",
            icon = DefaultValues.Sprites["fishing"]
        };
        inter_controller.ShowCard(fishing_io, fishing_io.icon, fishing_io.io_name);
        while (timer > 0)
        {
            // With TimeToCatchFish at 5 and 2 seconds left, the bar shows 0.4.
            inter_controller.card.SetValue(timer / time_to_catch, false);
            if (player.EquipedItem.equipable_info.has_durability)
                player.DecreaseDurability(Time.deltaTime);
            timer -= Time.deltaTime;
            yield return null;
        }
        inter_controller.Hide();
        // The integer Random.Range excludes its upper bound, so every index from 0 to Length-1 is
        // possible.
        InteractableObject fished_io = IOCollection.GetInfo( fishing_results_id[UnityEngine.Random.Range(0, fishing_results_id.Length)]);
        // A catch the backpack has no room for is left at the player's feet.
        if (player.backpack.Add(new IORef(fished_io)))
            MessageQueue.Add(new Message("Catched", IOCollection.GetInfo(fished_io.ID).icon));
        else
        {
            MessageQueue.Add(new Message("Inventory full"));
            IOCollection.Build(new IORef(fished_io), player.transform.position);
        }
        player.SetDefaultAinmation();
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_FISHING", 100,
                delegate(bool success) { });
        }
    }

    /// <summary>
    /// Available from the inspector context menu. It sets hp and hunger to 20.
    /// </summary>
    [ContextMenu("Set Low")]
    public void SetLow()
    {
        player.SetStat("hp", 20);
        player.SetStat("hunger", 20);
    }

    public void CoinForAds()
    {
        // Coins are granted only when ShowRewAds returns true. Each grant adds 3 and refreshes the
        // label.
        if (!Ads.instance.ShowRewAds())
            return;
        StaticData.Coins += 3;
        coins.text = StaticData.Coins.ToString();
    }

    private void OnApplicationQuit()
    {
        StaticData.Save();
    }

    /// <summary>
    /// With no saved data, default data is built by walking the scene hierarchy. With saved data,
    /// the player, the destroyed default objects, the built objects and the backpack are restored
    /// from it.
    /// </summary>
    void LoadLevel()
    {
        StaticData.Load();
        if (StaticData.level_data == null)
        {
            StaticData.level_data = new LevelData
            {
                player_position = player.transform.position
            };
            StaticData.level_data_v2 = new LevelDataV2();
            List<LevelData.DefaultInterractableObjectLevelData> level_list = new List<LevelData.DefaultInterractableObjectLevelData>();
            var attached_loot_list = new List<LevelDataV2.AttachedLootLevelDataV2>();
            FillDefaultLevelDataRecursivly(ref level_list, ref attached_loot_list, default_content_parent);
            StaticData.level_data.existing_objects_list = level_list;
            StaticData.level_data_v2.existing_objects_attached_loot = attached_loot_list;
            // XP starts from StaticData.XPOnStart in both branches.
            total_xp = StaticData.XPOnStart;
            
            // Carried-over backpack items are added once; the flag is cleared so a later load does
            // not add them again.
            if (StaticData.transfer)
            {
                foreach (var i in StaticData.backpack_transfer)
                {
                    Instance.player.backpack.Add(new IORef(i) {value = i.value});
                }
                StaticData.transfer = false;
            }
            
        }
        else
        {
            if (StaticData.level_data_v2 == null)
            {
                UpgradeToV2();
            }
            player.transform.position = StaticData.level_data.player_position;
            player.hp.SetCurrentValue(StaticData.level_data.hp);
            player.hunger.SetCurrentValue(StaticData.level_data.hunger);
            // An id of 0 means nothing was equipped, and the player keeps the item set up by
            // player.Init.
            if (StaticData.level_data_v2.eqiped_item.id != 0)
            {
                player.EquipedItem = IOCollection.Create(StaticData.level_data_v2.eqiped_item);
            }
            StaticData.Coins = StaticData.level_data_v2.coins;
            total_xp = StaticData.XPOnStart;
            int iterator = 0;
            int loot_iterator = 0;
            var level_list = StaticData.level_data.existing_objects_list;
            var loot_list = StaticData.level_data_v2.existing_objects_attached_loot;
            // Entry i of existing_objects_list belongs to the i-th InteractableObject in
            // depth-first hierarchy order, which is the same order FillDefaultLevelDataRecursivly
            // used to build it.
            DestroyDestroyedObjectsRecursivly(ref iterator, default_content_parent, level_list, loot_list, ref loot_iterator);    
            StaticData.level_data.existing_objects_list = level_list;
            StaticData.level_data_v2.existing_objects_attached_loot = loot_list;
            foreach (var io_data in StaticData.level_data_v2.list)
            {
                var io = IOCollection.Build(new IORef(io_data.id) {value = io_data.durability}, io_data.position);
                if (io.is_container)
                {
                    foreach (var loot_data in StaticData.level_data_v2.attached_loot)
                    {
                        // Loot is matched by object identity, not by equal values. The first
                        // attached_loot entry whose object_save_id is this very entry supplies the
                        // loot.
                        if (ReferenceEquals(loot_data.object_save_id, io_data))
                        {
                            io.loot_info = loot_data.loot;
                            break;
                        }
                    }
                }
            }
            // A transfer replaces the saved backpack contents instead of adding to them.
            if (StaticData.transfer)
            {
                foreach (var i in StaticData.backpack_transfer)
                {
                    Instance.player.backpack.Add(new IORef(i) {value = i.value});
                }
                StaticData.transfer = false;
            }
            else
            {
                foreach (var i in StaticData.level_data_v2.player_loot)
                {
                    Instance.player.backpack.Add(new IORef(i) {value = i.value});
                }
            }
        }
    }

    /// <summary>
    /// Builds v2 data from v1. Equipable items get their default durability (an axe with durability
    /// 100 gets 100), and all other items get +infinity.
    /// </summary>
    void UpgradeToV2()
    {
        StaticData.level_data_v2 = new LevelDataV2();
        StaticData.level_data_v2.list = StaticData.level_data.list.Select(
                x => new LevelDataV2.InterractableObjectLevelDataV2(x,
                    IOCollection.GetInfo(x.id).is_equipable
                        ? IOCollection.GetInfo(x.id).equipable_info.durability
                        : float.PositiveInfinity))
            .ToList();
        StaticData.level_data_v2.attached_loot = new List<LevelDataV2.AttachedLootLevelDataV2>(
            StaticData.level_data.attached_loot.Select(x => new LevelDataV2.AttachedLootLevelDataV2(x)));
        StaticData.level_data_v2.existing_objects_attached_loot = new List<LevelDataV2.AttachedLootLevelDataV2>(
            StaticData.level_data.existing_objects_attached_loot.Select(x => new LevelDataV2.AttachedLootLevelDataV2(x)));

        StaticData.level_data_v2.player_loot = StaticData.level_data.player_loot.Select(
            x => new IORef(x)
            {
                value = IOCollection.GetInfo(x).is_equipable
                    ? IOCollection.GetInfo(x).equipable_info.durability
                    : float.PositiveInfinity
            }).ToList();
    }

    /// <summary>
    /// Walks children depth-first. Children without an InteractableObject are searched further;
    /// those with one are not. iterator counts every object and loot_indexator counts only
    /// containers: for tree, chest, rock the indices are 0, 1, 2 and the chest takes loot 0.
    /// </summary>
    void DestroyDestroyedObjectsRecursivly(ref int iterator, Transform parent, List<LevelData.DefaultInterractableObjectLevelData> io_level_data_list, List<LevelDataV2.AttachedLootLevelDataV2> io_loot_list, ref int loot_indexator)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            var io = parent.GetChild(i).GetComponent<InteractableObject>();
            if (io == null)
            {
                 DestroyDestroyedObjectsRecursivly(ref iterator, parent.GetChild(i), io_level_data_list, io_loot_list, ref loot_indexator);
            }
            else
            {
                // The lambda captures this copy, so each object marks its own entry and not the
                // final counter value.
                int iter = iterator;
                io.OnDestroyed += (InteractableObject obj) =>
                {
                    StaticData.level_data.existing_objects_list[iter].destroyed = true;    
                };
                // Objects without an entry get one appended, which keeps the index in range.
                if (iterator >= io_level_data_list.Count)//for removing/adding new
                    io_level_data_list.Add(new LevelData.DefaultInterractableObjectLevelData()
                    {
                        position = io.transform.position,
                        destroyed = false,
                        
                    });
                if (io_level_data_list[iterator].destroyed)
                    Destroy(io.gameObject);
                if (io.is_container)
                {
                    // Container loot is taken in container order. The change handler writes later
                    // edits back into the saved list.
                    io.loot_info = io_loot_list[loot_indexator].loot;
                    int change_id = loot_indexator;
                    io.LootInfo.OnValueChanged += () =>
                    {
                        io_loot_list[change_id].loot.list = io.LootInfo.list;
                    };
                    loot_indexator++;
                }
                iterator++;
            }
        }
    }
    
    /// <summary>
    /// Uses the same traversal as DestroyDestroyedObjectsRecursivly, so indices line up.
    /// transform_index is the entry's position in the list.
    /// </summary>
    void FillDefaultLevelDataRecursivly(ref List<LevelData.DefaultInterractableObjectLevelData> io_level_data_list, ref List<LevelDataV2.AttachedLootLevelDataV2> io_loot_list, Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            var def_io = parent.GetChild(i).GetComponent<InteractableObject>();
            if (def_io == null)
            {
                FillDefaultLevelDataRecursivly(ref io_level_data_list, ref io_loot_list, parent.GetChild(i));
            }
            else
            {
                var io_level_data = new LevelData.DefaultInterractableObjectLevelData
                {
                    id = def_io.ID,
                    transform_index = io_level_data_list.Count,
                };
                // The lambda captures the entry object itself, so destruction marks exactly this
                // entry.
                def_io.OnDestroyed += (InteractableObject obj) =>
                {
                    io_level_data.destroyed = true;    
                };
                io_level_data_list.Add(io_level_data);
                if (def_io.is_container)
                {
                    var io_loot = new LevelDataV2.AttachedLootLevelDataV2
                    {
                        loot = def_io.LootInfo,
                        object_save_id = io_level_data
                    };
                    def_io.LootInfo.OnValueChanged += () =>
                    {
                        io_loot.loot.list = def_io.LootInfo.list;
                    };
                    io_loot_list.Add(io_loot);
                }
            }
        }
    }

    /// <summary>
    /// One WaitForSeconds is reused. StaticData is saved every save_timer seconds, 60 by default,
    /// for as long as this component runs the coroutine.
    /// </summary>
    IEnumerator crt_SaveTimer()
    {
        WaitForSeconds wfs = new WaitForSeconds(save_timer);
        while (true)
        {
            yield return wfs;
            StaticData.Save();
        }
    }
}
