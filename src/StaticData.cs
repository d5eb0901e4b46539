/*
 * Keeps the game's shared state in static fields and moves it to and from PlayerPrefs. Init loads
 * sprites, audio, sound settings and the current level's save once. Save takes a snapshot of the
 * scene's interactable objects, the player and the tutorial into LevelData and LevelDataV2 and
 * writes them under per-level keys. Load reads them back and chooses keys by the stored save
 * version.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using PlayerPrefsS;

public static class StaticData
{
	public static int LevelID = 1;
	public static int Entrance;
	public static LevelData level_data;
	public static LevelDataV2 level_data_v2;
	public static MenuData menu_data;
	public static string LevelTag = string.Empty;

	public static int XPOnStart;// XP на старте уровня
	public static int HigestLevel = 1;
	public static bool IsGooglePlayActivated;

    public static int Coins;

	public static float Sound = 0.5f;
	public static float Music = 0.5f;

	public static List<IORef> backpack_transfer;
	public static bool transfer;


	public static bool loaded;


	public static void Init()
	{
		DefaultValues.LoadSprites();
		DefaultValues.LoadAudio();

		LoadSettings();
		Load();

		loaded = true;
	}

	public static void Save()
	{
		// The existing-object lists already saved are captured before both data objects are
		// replaced and are then copied across, so Save needs level_data and level_data_v2 to be
		// set already.
		List<InteractableObject> cur_objs = IOCollection.AllInteractableObjectsOnScene;
		List<LevelData.DefaultInterractableObjectLevelData> saved_def_objects = level_data.existing_objects_list;
		List<LevelDataV2.AttachedLootLevelDataV2> saved_attached_loot = level_data_v2.existing_objects_attached_loot;

		level_data = new LevelData();
		level_data_v2 = new LevelDataV2();

		for(int i=0;i<cur_objs.Count;i++)
		{
			InteractableObject obj = cur_objs[i];
            // Durability is saved only for equipable items that track it, and every other object
            // is stored with infinity.
            level_data_v2.list.Add(new LevelDataV2.InterractableObjectLevelDataV2() {id = obj.ID, position = obj.transform.position, durability = obj.is_equipable && obj.equipable_info.has_durability ? obj.equipable_info.durability : float.PositiveInfinity});
            if (obj.is_container)
				level_data_v2.attached_loot.Add(new LevelDataV2.AttachedLootLevelDataV2() { object_save_id = level_data_v2.list[i], loot = obj.LootInfo });
        }

        level_data_v2.player_loot = MainController.Instance.player.backpack.GetContainer();

		level_data.player_position = MainController.Instance.player.transform.position;
		level_data.destroyed_trees = TreeLoader.DestroyedTreesIDs;
		level_data.hp = MainController.Instance.player.hp.CurrentValue;
		level_data.hunger = MainController.Instance.player.hunger.CurrentValue;
		level_data.existing_objects_list = saved_def_objects;
		level_data_v2.existing_objects_attached_loot = saved_attached_loot;
		level_data.tutor_state = MainController.Instance.tutor.current_state;
		// A tutorial state past the end of the state list is saved with value 0 rather than
		// indexing out of range.
		level_data.tutor_value = level_data.tutor_state >= MainController.Instance.tutor.states.Count ? 0 : MainController.Instance.tutor.states[MainController.Instance.tutor.current_state].count;

		level_data_v2.coins = Coins;
		level_data_v2.eqiped_item = new IORef(MainController.Instance.player.EquipedItem);


        level_data_v2.date = System.DateTime.Now.Date.ToShortDateString();


        if (menu_data == null)
			menu_data = new MenuData();
		menu_data.HigestOpenedLevel = HigestLevel;
        menu_data.SetLevelTag(LevelID, LevelTag);


        // With LevelID 3 and tag "B", this writes the keys "Level3BData" and "Level3BData2".
        PlayerPrefsSerializer.SavePrefData<LevelData>(GetLevelKey("Data", LevelTag), level_data);
		PlayerPrefsSerializer.SavePrefData<LevelDataV2>(GetLevelKey("Data2", LevelTag), level_data_v2);
		PlayerPrefsSerializer.SavePrefData<MenuData>("MenuData", menu_data);

		PlayerPrefs.SetInt("XP", MainController.Instance.total_xp);
        PlayerPrefs.SetInt("version", DefaultValues.SaveDataCodeVersion);

        PlayerPrefs.Save();
	}

	public static void SaveSettings()
	{
		PlayerPrefs.SetFloat("Sound", Sound);
		PlayerPrefs.SetFloat("Music", Music);
	}

	public static void Load()
	{
        string key = string.Empty;
        // Version 1 saves used the single key "Data"; any other or missing version uses the
        // per-level key.
        if(PlayerPrefs.GetInt("version", -1) == 1)
            key = "Data";
        else
            key = GetLevelKey("Data", LevelTag);

        level_data = PlayerPrefsSerializer.LoadPrefData<LevelData>(key);
        XPOnStart = PlayerPrefs.GetInt("XP", 0);
        // The default here is 1, so a save with no version loads only LevelData, while version 2
        // or higher also loads LevelDataV2.
        if (PlayerPrefs.GetInt("version", 1) >= 2)
            LoadV2();
    }

    private static void LoadV2()
    {
        level_data_v2 = PlayerPrefsSerializer.LoadPrefData<LevelDataV2>(GetLevelKey("Data2", LevelTag));
    }

    public static void LoadMenuData()
	{
		menu_data = PlayerPrefsSerializer.LoadPrefData<MenuData>("MenuData");
		if (menu_data == null)
			menu_data = new MenuData();
	}

    public static string GetLevelKey(string data_key, string bonus_level_key)
    {
        // Joins the level number, tag and data key with no separators.
        return string.Format("Level{0}{1}{2}", LevelID.ToString(), bonus_level_key, data_key);
    }

	public static void TranferBackpack(string tag)
	{
		backpack_transfer = MainController.Instance.player.backpack.GetContainer();
		transfer = true;
    }

    public static void ClearLevelData()
    {
        // Only the unprefixed keys read by version 1 saves are removed; per-level keys stay.
        PlayerPrefs.DeleteKey("Data");
        PlayerPrefs.DeleteKey("Data2");
    }

    public static void LoadSettings()
	{
		// A missing key keeps the current value, which is 0.5 by default.
		if(PlayerPrefs.HasKey("Sound"))
			Sound = PlayerPrefs.GetFloat("Sound");
		if(PlayerPrefs.HasKey("Music"))
			Music = PlayerPrefs.GetFloat("Music");
	}

	public static void LoadDefault()
	{
	}

	public static void Clear()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}
}
