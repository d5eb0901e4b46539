using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class EquipableItemInfo {

    [Serializable]
    public class AttackTypeValue {
        public AttackType type;
        public float value;
    }

    public float durability;
    public float max_durability;
    public bool has_durability = true;
    public List<AttackTypeValue> damage_values;

    public float effective_range;
    public float attack_cd;

    public int consumable_item;

    public UnityEngine.Vector3 in_hand_position, in_hand_rotation;

    /// <summary>
    /// Every attack type starts at the base damage, except FISHING, which starts at 0.
    /// </summary>
    public EquipableItemInfo() {
        damage_values = new List<AttackTypeValue>();
        AttackType[] at = Enum.GetValues(typeof(AttackType)).Cast<AttackType>().ToArray();
        for (int i = 0; i < at.Length; i++)
            damage_values.Add(new AttackTypeValue() { type = at[i], value = DefaultValues.BaseDamage });

        damage_values.First(x => x.type == AttackType.FISHING).value = 0;
    }

    public bool UseConsumes { get { return consumable_item != 0; } }
    /// <summary>
    /// Any range over the melee range counts as a ranged weapon.
    /// </summary>
    public bool Ranged { get { return effective_range > DefaultValues.MeleeRange; } }
    /// <summary>
    /// Throws if the type has no entry; the constructor fills every enum value.
    /// </summary>
    public float GetDamage(AttackType type) { return damage_values.First(x => x.type == type).value; }
}
