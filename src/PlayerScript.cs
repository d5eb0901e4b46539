/*
 * Drives the player character: Init must run before Start, because Start uses the NavMeshAgent
 * reference that Init looks up, and later frames rely on the stat dictionary, the bare-hand item
 * and the path buffer that Init also creates. Each Update feeds the destination into the agent
 * through Walk and shows or hides the walk marker. While an enemy is set, Update also turns toward
 * it, chases it and attacks when range and cooldown allow. FixedUpdate fires a destination's
 * on-reach action once, by distance, by a raycast at its target or on touching water. Health and
 * hunger are Stat objects linked to UI sliders, and a coroutine turns starvation into silent
 * damage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayerScript : MonoBehaviour, IDamagable
{
    [Header("General")]
    public PlayerContainer backpack;
    public Animator anim;
    public Transform weapon_handler;
    public PlayerSounds sounds;

    [Header("Stats")]
    public Stat hp;
    public Stat hunger;

    [Header("Path")]
    public SpriteRenderer sprite_target;
    public Sprite walk_sprt;
    public Sprite select_sprt;
    public float speed;

    [Header("UI")]
    public Sprite default_equipable_icon;
    [SerializeField] private Image equipable_icon;
    [SerializeField] private Image eqiped_item_durability_fill;

    /// <summary>
    /// When set, Update still tracks turning but skips walking, marker updates, fighting and
    /// animator updates.
    /// </summary>
    [HideInInspector] public bool inactive = false;
    /// <summary>
    /// One-shot flag: while set, FixedUpdate fires the pending on-reach action as soon as the
    /// player overlaps a collider tagged Water, then clears the flag.
    /// </summary>
    [HideInInspector] public bool brake_action_on_water_collision;

    /// <summary>
    /// Never null after Init; it holds default_equiped_item when the hands are empty.
    /// </summary>
    private InteractableObject equiped_item;
    /// <summary>
    /// Built with new rather than taken from a scene object, so the code never parents, moves or
    /// destroys it.
    /// </summary>
    private InteractableObject default_equiped_item;
    private NavMeshAgent agent;
    /// <summary>
    /// Null means not fighting, which is what Fighting reports.
    /// </summary>
    private IDamagable target_enemy;
    /// <summary>
    /// Keyed by each Stat's name, so SetStat and Consume must use those names; Dictionary.Add
    /// throws if hp and hunger share a name.
    /// </summary>
    private Dictionary<string, Stat> stats;
    private bool target_shown = false;
    /// <summary>
    /// Seconds since the last attack; Fight stops adding once it passes attack_cd, and Attack
    /// resets it to zero.
    /// </summary>
    private float cd_timer;

    /// <summary>
    /// Yaw in degrees seen on the previous frame; rotation_delta is the clamped change from it.
    /// </summary>
    private float rotation_y;
    private float rotation_delta;

    public event Action OnDamageTaken;
    public event Action<IORef> OnEquip;
    public event Action<IORef> OnConsume;
    public event Action<int> OnKill;

    /// <summary>
    /// The bare-hand item takes its stats from DefaultValues, and both stats start full at their
    /// default maximum.
    /// </summary>
    public void Init()
    {
        agent = GetComponent<NavMeshAgent>();
        backpack.Init();
        backpack.owner = transform;
        default_equiped_item = new InteractableObject();
        default_equiped_item.is_equipable = true;
        default_equiped_item.icon = default_equipable_icon;
        default_equiped_item.equipable_info = DefaultValues.default_equiped_item_info;
        equiped_item = default_equiped_item;
        stats = new Dictionary<string, Stat>();
        stats.Add(hp.name, hp);
        stats.Add(hunger.name, hunger);
        hp.ReferedSlider = MainController.Instance.player_frame.hp_slider;
        hunger.ReferedSlider = MainController.Instance.player_frame.food_slider;
        hp.MaxValue = DefaultValues.DefaultHP;
        hp.CurrentValue = DefaultValues.DefaultHP;
        hunger.MaxValue = DefaultValues.DefaultHunger;
        hunger.CurrentValue = DefaultValues.DefaultHunger;
        temp_path = new NavMeshPath();
        // Coroutines keep running when a component is disabled, so hunger keeps draining after
        // Death sets enabled to false.
        StartCoroutine(crt_Hunger());
    }

    private void Start()
    {
        agent.enabled = true;
        // The first destination is the current spot, so Walk does not move the player on the first
        // frames.
        destiny = new DestinationInfo()
        {
            position = transform.position,
        };
    }

    public bool Fighting { get { return target_enemy != null; } }

    /// <summary>
    /// Measured against the agent's own destination, within one world unit, not against destiny
    /// directly.
    /// </summary>
    public bool PathTargetReached { get { return agent.remainingDistance < 1; } }

    public InteractableObject EquipedItem
    {
        get
        {
            return equiped_item;
        }
        // A real item in hand is first stowed in the backpack. If the backpack refuses it, the
        // setter returns and nothing changes; otherwise its scene object is destroyed and only its
        // IORef remains. The new item then updates the icon and durability bar. Unless it is the
        // default item, it is parented to weapon_handler at its in-hand pose, made unselectable,
        // reported through OnEquip and sounded.
        set
        {
            if (equiped_item != default_equiped_item)
            {
                // A full backpack refuses the swap, so the current item stays in hand.
                if (!backpack.Add(new IORef(equiped_item)))
                {
                    return;
                }

                Destroy(equiped_item.gameObject);
                equiped_item.is_selectable = true;
            }

            // setting all required values
            equipable_icon.sprite = value.icon;
            equiped_item = (value == default_equiped_item) ? default_equiped_item : value;
            eqiped_item_durability_fill.enabled = equiped_item.equipable_info.has_durability;
            if (equiped_item.equipable_info.has_durability)
            {
                // Fill is the remaining fraction, e.g. 30 of 120 durability gives 0.25.
                eqiped_item_durability_fill.fillAmount = equiped_item.equipable_info.durability / equiped_item.equipable_info.max_durability;
            }

            // The default item has no scene object, so it is not parented, raises no OnEquip and
            // plays no sound.
            if (equiped_item == default_equiped_item)
            {
                return;
            }

            equiped_item.transform.SetParent(weapon_handler);
            equiped_item.transform.localPosition = equiped_item.equipable_info.in_hand_position;
            equiped_item.transform.localEulerAngles = equiped_item.equipable_info.in_hand_rotation;
            equiped_item.is_selectable = false;

            // triggering events if required
            if (OnEquip != null)
            {
                OnEquip(new IORef(equiped_item));
            }

            // Equipping the item with ID 27 reports a Social achievement at 100 progress when the
            // local user is signed in; the callback's result is ignored.
            if (equiped_item.ID == 27 && Social.localUser.authenticated)
            {
                Social.ReportProgress("<achievement-id-equip>", 100, (bool success) => { });
            }

            sounds.PlayAction("PickUp");
        }
    }

    public void MaximizeHP()
    {
        // Restores the stat only when ShowRewAds returns true; otherwise nothing changes.
        if (!Ads.instance.ShowRewAds())
        {
            return;
        }
        SetStat("hp", DefaultValues.DefaultHP);
    }

    public void MaximizeHunger()
    {
        if (!Ads.instance.ShowRewAds())
        {
            return;
        }
        SetStat("hunger", DefaultValues.DefaultHunger);
    }

    /// <summary>
    /// An unknown stat name throws KeyNotFoundException. The low-hp overlay is refreshed for any
    /// stat, not only hp.
    /// </summary>
    public void SetStat(string stat, int value)
    {
        Stats[stat].SetCurrentValue(value);
        UpdateHpPopup();
    }

    public void UpdateHpPopup()
    {
        MainController.Instance.player_frame.HpIsLow = hp.CurrentValue <= DefaultValues.LowHp;
        MainController.Instance.overlay.low_hp_overlay.gameObject.SetActive(hp.CurrentValue <= DefaultValues.LowHp);
        if (hp.CurrentValue <= DefaultValues.LowHp)
        {
            // Overlay opacity rises as hp falls below LowHp: with LowHp 30 and hp 12, alpha is (30
            // - 12) / 30 = 0.6, and at hp 0 it is 1.
            MainController.Instance.overlay.low_hp_overlay.color = new Color(1, 1, 1, (DefaultValues.LowHp - hp.CurrentValue) / DefaultValues.LowHp);
        }
    }

    /// <summary>
    /// Reused by Walk every frame instead of allocating a new path.
    /// </summary>
    private NavMeshPath temp_path;
    /// <summary>
    /// Reads destiny, so it belongs after destiny has been changed. It stops fishing and fighting,
    /// moves the marker one unit above the new point and hides it; CheckMarks shows it again while
    /// the agent is still travelling to a point with no target.
    /// </summary>
    public void UpdateDestination()
    {
        anim.SetBool("Fishing", false);
        StopFight();
        sprite_target.transform.position = destiny.position + Vector3.up;
        target_shown = false;
        HideMarks();
    }

    /// <summary>
    /// Describes where the player walks and what happens on arrival: a fixed point or a moving
    /// Transform, a trigger distance, and an optional action that FixedUpdate runs once, after
    /// which reached is set.
    /// </summary>
    public class DestinationInfo
    {
        public float distance;
        public bool reached;
        public Action on_reach_action;
        public Transform target;
        private Vector3 _position;

        /// <summary>
        /// While a target is set it overrides the stored point; assigning position drops the
        /// target, which lets the reach and fight code pin the player to a spot.
        /// </summary>
        public Vector3 position
        {
            get
            {
                return target == null ? _position : target.position;
            }
            set
            {
                target = null;
                _position = value;
            }
        }

        public bool HasAction { get { return on_reach_action != null; } }

        public bool HasTarget { get { return target != null; } }

        /// <summary>
        /// Also resets reached, so a newly set action can fire again.
        /// </summary>
        public void Clear()
        {
            distance = 0;
            reached = false;
            on_reach_action = null;
            target = null;
        }

        public void Set(Vector3 pos)
        {
            Clear();
            _position = pos;
        }

        public void Set(Vector3 pos, float dist, Action on_reach)
        {
            Set(pos);
            distance = dist;
            on_reach_action = on_reach;
        }

        /// <summary>
        /// Without an action, FixedUpdate never checks arrival for this destination.
        /// </summary>
        public void Set(Transform tr, float dist)
        {
            Clear();
            target = tr;
            distance = dist;
        }

        public void Set(Transform tr, float dist, Action on_reach)
        {
            Set(tr, dist);
            on_reach_action = on_reach;
        }
    }

    public DestinationInfo destiny;

    public void StartFight(IDamagable enemy)
    {
        target_enemy = enemy;
    }

    public void StopFight()
    {
        target_enemy = null;
    }

    /// <summary>
    /// A hit from an Enemy makes it the fight target and shows its card, so the player fights back;
    /// other senders only deal damage.
    /// </summary>
    public void TakeDamage(float damage, IDamagable sender)
    {
        TakeDamage(damage);
        if (sender is Enemy)
        {
            var e = sender as Enemy;
            StartFight(e);
            MainController.Instance.inter_controller.ShowCard(e, e.Icon, e.Name);
        }
    }
    /// <summary>
    /// The Damaged animation plays only if the player survives, while the sound and overlay play on
    /// every hit, the fatal one included.
    /// </summary>
    public void TakeDamage(float damage)
    {
        HiddenDamage(damage);
        if (hp.CurrentValue > 0)
        {
            anim.SetTrigger("Damaged");
        }
        sounds.TakeDamage();
        MainController.Instance.overlay.Damage();
    }

    /// <summary>
    /// Applies damage without animation or sound; hunger damage uses this directly. Death comes
    /// only with the hit that takes hp from above zero, so later hits do not call it again.
    /// </summary>
    private void HiddenDamage(float damage)
    {
        bool alive = hp.CurrentValue > 0;
        hp.CurrentValue -= damage;
        UpdateHpPopup();
        if (alive && hp.CurrentValue <= 0)
        {
            Death();
        }
        // Raised on every hit, hunger damage included, even after death.
        if (OnDamageTaken != null)
        {
            OnDamageTaken();
        }
    }

    public float GetCurrentHP()
    {
        return hp.CurrentValue;
    }

    public float GetMaxHP()
    {
        return hp.MaxValue;
    }


    /// <summary>
    /// Disabling the component stops Update and FixedUpdate, which ends walking, fighting and
    /// arrival checks.
    /// </summary>
    [ContextMenu("KMP")]
    private void Death()
    {
        SpecialUIController.Instance.Show("lose");
        anim.SetTrigger("Death");
        enabled = false;
        sounds.Speed = 0;

        Ads.instance.ShowAds(1);
    }

    /// <summary>
    /// A weapon that uses consumables first takes one unit from the backpack. With none left, the
    /// attack is cancelled with a message, but the cooldown has already been reset, so the next try
    /// waits a full attack_cd.
    /// </summary>
    private void Attack()
    {
        cd_timer = 0;
        if (equiped_item.equipable_info.UseConsumes)
        {
            if (backpack.GetContainer().Contains(new IORef(equiped_item.equipable_info.consumable_item)))
            {
                backpack.Remove(new IORef(equiped_item.equipable_info.consumable_item));
            }
            else
            {
                MessageQueue.Add(new Message("Out of ammunition", IOCollection.GetInfo(equiped_item.equipable_info.consumable_item).icon));
                return;
            }
        }
        // The target is captured now, since StopFight or a new fight can change target_enemy
        // before a projectile lands.
        var enemy = target_enemy;
        // So is the weapon: a swing that breaks it still shoots and hits with it.
        var weapon = equiped_item;
        anim.SetTrigger("Attack");
        // Deals the weapon's damage, refreshes the card and ends the fight on a kill. Killing an
        // Enemy also grants its xp, reports the kill achievement and raises OnKill with its ID.
        Action act = () =>
        {
            enemy.TakeDamage(weapon.equipable_info.GetDamage(AttackType.ENEMY), this);
            MainController.Instance.inter_controller.card.SetValue(enemy, false);
            sounds.PlayAction("Attack");
            if (enemy.GetCurrentHP() <= 0)
            {
                StopFight();
                if (enemy is Enemy)
                {
                    MainController.Instance.AddXP((enemy as Enemy).xp);
                    if (Social.localUser.authenticated)
                    {
                        Social.ReportProgress("<achievement-id-kill>", 100, (bool success) => { });
                    }
                    if (OnKill != null)
                    {
                        OnKill((enemy as Enemy).ID);
                    }
                }
            }
        };
        // Durability drops at launch, not on impact. A break here switches equiped_item to the
        // default, which is why the lines below use weapon.
        if (equiped_item.equipable_info.has_durability)
        {
            DecreaseDurability();
        }
        if (weapon.equipable_info.UseConsumes)
        {
            sounds.PlayAction("Arrow");
            var proj = IOCollection.Create(weapon.equipable_info.consumable_item).GetComponent<Projective>();
            // act is handed to the projectile, which starts one unit above the player and is aimed
            // at the target's Transform, so the damage waits until Projective invokes it.
            proj.Init(transform.position + Vector3.up, (target_enemy as MonoBehaviour).transform, 15, act);
        }
        else
        {
            act();
        }
    }

    /// <summary>
    /// Called with 1 per attack and with 20 by Breack; e.g. durability 15 hit by Breack becomes -5,
    /// which takes the break branch below.
    /// </summary>
    public void DecreaseDurability(float value = 1)
    {
        if (equiped_item.equipable_info.has_durability)
        {
            equiped_item.equipable_info.durability -= value;
            eqiped_item_durability_fill.fillAmount = equiped_item.equipable_info.durability / equiped_item.equipable_info.max_durability;
        }

        // At zero durability the item is taken off and destroyed here, so the setter does not
        // return it to the backpack (nor keep it equipped when the backpack is full).
        if (equiped_item.equipable_info.durability <= 0)
        {
            var toDestroy = equiped_item;
            equiped_item = default_equiped_item;
            Destroy(toDestroy.gameObject);
            this.EquipedItem = default_equiped_item;
            anim.SetTrigger("Damaged");
            Sounder.Instance.Play("Craft");
        }
    }

    private void Update()
    {
        // Yaw is tracked even while inactive, so the first active frame sees no stale jump; e.g.
        // going from 359 to 2 degrees gives -357, which is clamped to -1.
        if (transform.eulerAngles.y != rotation_y)
        {
            rotation_delta = Mathf.Clamp(transform.eulerAngles.y - rotation_y, -1, 1);
            rotation_y = transform.eulerAngles.y;
        }
        else
        {
            rotation_delta = 0;
        }

        if (inactive)
        {
            return;
        }

        Walk();
        CheckMarks();
        if (Fighting)
        {
            Fight();
        }

        // Forward is ground speed over half of speed, clamped to 0..1, using |x| + |z| rather than
        // vector length: with speed 4 and velocity (1, 0, 1), (1 + 1) / 2 = 1.
        float speed_normalized = Mathf.Clamp((Mathf.Abs(agent.velocity.z) + Mathf.Abs(agent.velocity.x)) / (speed * .5f), 0, 1);
        anim.SetFloat("Forward", speed_normalized, 0.1f, Time.deltaTime);
        anim.SetFloat("Turn", rotation_delta * .5f, 0.1f, Time.deltaTime);
        sounds.Speed = speed_normalized;
    }

    public void LookAt(Transform target)
    {
        transform.rotation = Quaternion.LookRotation(target.position - transform.position);
    }

    /// <summary>
    /// Recomputes a path over all NavMesh areas every frame and steers to its last corner, the end
    /// of the computed path. With one or no corners it sets destiny itself as the destination.
    /// </summary>
    private void Walk()
    {
        NavMesh.CalculatePath(transform.position, destiny.position, -1, temp_path);
        if (temp_path.corners.Length > 1)
        {
            agent.SetDestination(temp_path.corners[temp_path.corners.Length - 1]);
        }
        else
        {
            agent.SetDestination(destiny.position);
        }
    }

    /// <summary>
    /// target_enemy must be a MonoBehaviour, since its Transform is read through that cast. The
    /// method counts the cooldown up and always eases 10% toward the enemy. In range it stands
    /// still; otherwise it walks at the enemy. It attacks only in effective_range with cd_timer at
    /// attack_cd.
    /// </summary>
    private void Fight()
    {
        if (cd_timer <= this.equiped_item.equipable_info.attack_cd)
        {
            cd_timer += Time.deltaTime;
        }

        float distance_to_target = Vector3.Distance(transform.position, (target_enemy as MonoBehaviour).transform.position);
        bool can_attack = distance_to_target < equiped_item.equipable_info.effective_range;

        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation((target_enemy as MonoBehaviour).transform.position - transform.position), .1f);
        // Assigning position clears any DestinationInfo target, so the chase uses a fresh point
        // every frame.
        destiny.position = can_attack ? transform.position : (target_enemy as MonoBehaviour).transform.position;

        if (can_attack && cd_timer >= this.equiped_item.equipable_info.attack_cd)
        {
            Attack();
        }
    }

    private void FixedUpdate()
    {
        // Only destinations with an action are checked, and each fires at most once until Clear
        // resets reached.
        if (!destiny.HasAction || destiny.reached)
        {
            return;
        }

        // on reach trigger
        RaycastHit hit;
        bool by_distance = Vector3.Distance(transform.position, destiny.position) < destiny.distance;
        bool by_ray = false;
        if (destiny.target != null)
        {
            // The ray starts one unit up and runs toward the target for up to distance; it counts
            // only when the first collider hit is the target's own object, so anything in between
            // blocks it.
            bool can_interact = Physics.Raycast(transform.position + Vector3.up, destiny.position - transform.position, out hit, destiny.distance);
            by_ray = can_interact && destiny.target.gameObject == hit.collider.gameObject;
        }

        if (brake_action_on_water_collision)
        {
            // Checks a 0.2 radius around the player's position. On touching water, the action
            // fires before the distance or ray test has passed.
            var col = Physics.OverlapSphere(transform.position, .2f);
            var find = false;
            foreach (var _col in col)
            {
                if (_col.CompareTag("Water"))
                {
                    find = true;
                    break;
                }
            }
            if (find)
            {
                destiny.on_reach_action();
                destiny.reached = true;
                // Pinning the destination to the current spot stops the walk and drops the target.
                destiny.position = transform.position;
                brake_action_on_water_collision = false;
                return;
            }
        }

        if (by_ray || by_distance)
        {
            destiny.on_reach_action();
            destiny.reached = true;
            destiny.position = transform.position;
        }
    }

    private void HideMarks()
    {
        sprite_target.gameObject.SetActive(false);
        target_shown = false;
    }

    /// <summary>
    /// The marker is used only for plain points. It shows walk_sprt at normal scale while the agent
    /// is still travelling, spins 3 degrees per frame, and is hidden once the agent arrives. Target
    /// destinations never show it.
    /// </summary>
    private void CheckMarks()
    {
        if (!destiny.HasTarget && target_shown && PathTargetReached)
        {
            HideMarks();
            return;
        }
        if (!PathTargetReached && !destiny.HasTarget)
        {
            if (!target_shown)
            {
                sprite_target.gameObject.SetActive(true);
                target_shown = true;
                sprite_target.sprite = walk_sprt;
                sprite_target.transform.localScale = Vector3.one;
            }
            sprite_target.transform.Rotate(0, 0, 3);
        }
    }

    [ContextMenu("Breack")]
    public void Breack()
    {
        // Context-menu helper that removes 20 durability at once.
        DecreaseDurability(20);
    }

    private static Action<bool> sw;

    public void Unequip()
    {
        if (this.equiped_item == default_equiped_item)
        {
            return;
        }
        // The setter plays no sound for the default item, so the sound is played here.
        this.EquipedItem = default_equiped_item;
        sounds.PlayAction("PickUp");
    }

    /// <summary>
    /// Every 2 seconds hunger drops by one and keeps falling below zero. From zero on, each tick
    /// deals 2 hidden damage; e.g. a player with 100 hp dies after 50 ticks, 100 seconds.
    /// </summary>
    private IEnumerator crt_Hunger()
    {
        var wfs = new WaitForSeconds(2);

        while (true)
        {
            yield return wfs;
            hunger.CurrentValue--;
            MainController.Instance.player_frame.FoodIsLow = hunger.CurrentValue <= DefaultValues.LowFood;
            if (hunger.CurrentValue <= 0)
            {
                HiddenDamage(2);
            }
        }
    }

    public Dictionary<string, Stat> Stats
    {
        get
        {
            return stats;
        }
    }

    public void Consume(ConsumableInfo consumable)
    {
        foreach (var c in consumable.consume_stats)
        {
            // Each listed stat's CurrentValue and MaxValue bound a random gain, which is added and
            // clamped to 0..max. A roll of 15 on hp 80 of 100 gives 95; a roll of 30 caps at 100.
            // Names missing from stats throw.
            stats[c.name].CurrentValue = Mathf.Clamp(UnityEngine.Random.Range(c.CurrentValue, c.MaxValue) + stats[c.name].CurrentValue, 0, stats[c.name].MaxValue);
        }
        UpdateHpPopup();
    }

    public void Consume(InteractableObject consumable)
    {
        Consume(consumable.consumable_info);
        if (OnConsume != null)
        {
            // Raised only after the stats have changed.
            OnConsume(new IORef(consumable));
        }
    }

    public void StartFishing(Vector3 point)
    {
        // Clearing ToDefault holds the fishing pose until SetDefaultAinmation sets it;
        // UpdateDestination clears the Fishing bool.
        anim.SetBool("ToDefault", false);
        anim.SetTrigger("Fishing");
    }

    public float CurrentRange
    {
        get
        {
            // Reads the equipped item, or the bare-hand defaults when nothing is held.
            return this.EquipedItem.equipable_info.effective_range;
        }
    }

    public void SetDefaultAinmation()
    {
        anim.SetBool("ToDefault", true);
    }
}
