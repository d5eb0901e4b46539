using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Version 2 part of a level's save: built objects with durability, their loot, the default
/// containers' loot, the backpack, the equipped item, coins and the day of the save.
/// </summary>
[Serializable]
public class LevelDataV2
{
    [Serializable]
    public class InterractableObjectLevelDataV2
    {
        public int id;
        public Vector3 position;
        public float durability;

        public InterractableObjectLevelDataV2()
        {
        }

        public InterractableObjectLevelDataV2(LevelData.InterractableObjectLevelData elder_data, float durability)
        {
            id = elder_data.id;
            position = elder_data.position;
            this.durability = durability;
            elder_data.upgraded = this;
        }
    }

    [Serializable]
    public class AttachedLootLevelDataV2
    {
        /// <summary>
        /// The saved entry of the object holding the loot: a LevelData.DefaultInterractableObjectLevelData
        /// or an InterractableObjectLevelDataV2, matched by reference.
        /// </summary>
        public object object_save_id;
        public LootV2 loot;

        public AttachedLootLevelDataV2()
        {
        }

        /// <summary>
        /// Built objects must be upgraded first, so the loot points at their new entries.
        /// </summary>
        public AttachedLootLevelDataV2(LevelData.AttachedLootLevelData elder_data)
        {
            var elder_object = elder_data.object_save_id as LevelData.InterractableObjectLevelData;
            object_save_id = elder_object != null && elder_object.upgraded != null ? elder_object.upgraded : elder_data.object_save_id;
            loot = new LootV2(elder_data.loot);
        }
    }

    public List<InterractableObjectLevelDataV2> list = new List<InterractableObjectLevelDataV2>();
    public List<AttachedLootLevelDataV2> attached_loot = new List<AttachedLootLevelDataV2>();
    public List<AttachedLootLevelDataV2> existing_objects_attached_loot = new List<AttachedLootLevelDataV2>();
    public List<IORef> player_loot = new List<IORef>();
    // Id 0: nothing equipped.
    public IORef eqiped_item = new IORef();
    public int coins;
    public string date;
}
