/*
 * A world object with HP, role flags and loot and drop lists. Start routes clicks to
 * MainController. TakeDamage clamps HP and raises OnDamageTaken. At zero HP it raises OnDeath,
 * then spawns the drop items plus the non-building contents of a container around itself. Gather
 * lowers HP and raises the same events without spawning anything. GatherInfo holds the attack type
 * and drop ids used for gathering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class InteractableObject : MonoBehaviour, IDamagable {

    public int ID;
    public string io_name;
    public Sprite icon;

    [SerializeField] float max_hp;
    [SerializeField] float current_hp;

    public bool is_obstacle, is_selectable, is_attackable, is_collectable, is_container, is_gatherable, is_workspace,
                is_equipable, is_consumable, is_building, has_drop;

    public event Action<InteractableObject> OnDeath;

    public GatherInfo gather_info;
    public LootV2 loot_info;
    public LootV2 drop_info;
	
    public List<int> craft_recipes_id;
    public ConsumableInfo consumable_info;
    public EquipableItemInfo equipable_info;
                
    void Start() {
        EventTrigger et = GetComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener(data => MainController.Instance.IOClick(this));
        et.triggers.Add(entry);
    }

    public void TakeDamage(float value) {
        // An object already at zero HP has died; a further hit before it is gone does nothing.
        if (current_hp == 0)
            return;

        // With HP at 10 and a hit of 15, HP becomes 0. A negative value heals, but never above
        // max_hp.
        current_hp = Mathf.Clamp(current_hp - value, 0, max_hp);

        if (OnDamageTaken != null)
            OnDamageTaken(this);

        if (current_hp == 0) {
            if (OnDeath != null)
                OnDeath(this);

            // drops is drop_info's own list, so container contents added below stay in drop_info.
            List<IORef> drops = drop_info.list;

            if (IsContainer) {

                foreach(IORef ioref in loot_info.list) {
                    InteractableObject io = IOCollection.GetInfo(ioref);
                    // Items whose info marks them as buildings are not dropped.
                    if (!io.is_building) drops.Add(ioref);
                }
            }

            for(int i = 0; i < drops.Count; i++)
                IOCollection.Build(drops[i], transform.position + Aux.RndXZCircle(1));
        }
    }

    public void TakeDamage(float value, IDamagable sender) {
        TakeDamage(value);
    }

    public float GetCurrentHP() {
        return current_hp;
    }

    public float GetMaxHP() {
        return max_hp;
    }

    public void Gather(float value) {
        // Unlike TakeDamage, there is no early return at zero and nothing is spawned. Every call
        // that leaves HP at 0 raises OnDeath.
        current_hp = Mathf.Clamp(current_hp - value, 0, max_hp);

        if (OnDamageTaken != null)
            OnDamageTaken(this);

        if (current_hp == 0)
            if (OnDeath != null)
                OnDeath(this);
    }

    public float MaxHP {
        get { return max_hp; }
        set { max_hp = value; }
    }

    public float HP {
        get { return current_hp; }
        set { current_hp = value; }
    }

    void OnDestroy() {
        if (OnDestroyed != null)
            OnDestroyed(this);
    }

    public event Action<InteractableObject> OnDestroyed;
    public event Action<InteractableObject> OnDamageTaken;

    public bool HasAdvancedOptions { get { return GetComponent<AdvancedIOOptions>() != null; } }

    public AdvancedOption[] AdvancedOptions {
        get {
            // Returns null when there is no AdvancedIOOptions component.
            if (HasAdvancedOptions)
                return GetComponent<AdvancedIOOptions>().options.ToArray();
            else
                return null;
        }
    }


    [ContextMenu("Randomize Scale")]
    public void RandomizeScale() {
        // The scale is uniform, between 1 and 2.
        float v = UnityEngine.Random.value + 1;
        transform.localScale = Vector3.one * v;
    }

    public bool IsContainer { get { return is_container; } }
    public LootV2 LootInfo { get { return loot_info; } }
}

[Serializable]
public class GatherInfo {
    public AttackType type;
    public List<int> drop;

    public GatherInfo() {
        drop = new List<int>();
    }
}
