using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saved state of a level. Version 1 kept everything here; since version 2 the built objects,
/// loot, backpack and coins live in LevelDataV2 and this keeps the player, trees, tutorial and the
/// scene's default objects.
/// </summary>
[Serializable]
public class LevelData
{
    /// <summary>
    /// A default scene object, matched by its index in the hierarchy walk.
    /// </summary>
    [Serializable]
    public class DefaultInterractableObjectLevelData
    {
        public int id;
        public int transform_index;
        public Vector3 position;
        public bool destroyed;
    }

    /// <summary>
    /// A built object of a version 1 save.
    /// </summary>
    [Serializable]
    public class InterractableObjectLevelData
    {
        public int id;
        public Vector3 position;
        // Set while upgrading, so the upgraded loot can point at the upgraded entry.
        [NonSerialized] public LevelDataV2.InterractableObjectLevelDataV2 upgraded;
    }

    [Serializable]
    public class AttachedLootLevelData
    {
        public object object_save_id;
        public Loot loot;
    }

    public Vector3 player_position;
    public float hp;
    public float hunger;
    public int tutor_state;
    public int tutor_value;
    public List<int> destroyed_trees = new List<int>();
    public List<DefaultInterractableObjectLevelData> existing_objects_list = new List<DefaultInterractableObjectLevelData>();

    // Version 1 only.
    public List<InterractableObjectLevelData> list = new List<InterractableObjectLevelData>();
    public List<AttachedLootLevelData> attached_loot = new List<AttachedLootLevelData>();
    public List<AttachedLootLevelData> existing_objects_attached_loot = new List<AttachedLootLevelData>();
    public List<int> player_loot = new List<int>();
}
