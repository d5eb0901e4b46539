/*
 * Drives a creature's AI. Init assigns the agent and the target, so it has to run before the other
 * members use them. Update does nothing while the creature is dead or not visible. Otherwise it
 * either wanders passively between points from TargetPointRequest, or, when active, flees (coward)
 * or chases and attacks. A once-a-second coroutine turns BehaviourActivated on and off by distance
 * to object_of_interest, and that property's setter swaps the agent speed and starts or stops a
 * coward's water check. Death disables the creature and raises OnDeath.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;

public class Enemy : MonoBehaviour, IDamagable, ILootable {

    /// <summary>
    /// This supplies wander and escape points. ChangeState and the water check call it directly, so
    /// it must be set before either runs.
    /// </summary>
    public Func<Vector3> TargetPointRequest;
    public int ID;
    public string Name;
    public Sprite Icon;
    public float target_find_distance;
    public float target_miss_time;
    public float attack_range;
    public float attack_damage;
    public float passive_speed;
    public float active_speed;
    public bool is_coward;
    public bool is_agressive;
    public float max_hp;
    public float current_hp;
    public int xp;
    public SpriteRenderer find_zone;
    public SpriteRenderer target_zone;
    public Animator anim;
    public int attack_types;
    public LootV2 loot_info;
    public AudioClip[] random_sounds;
    public LayerMask water_mask;

    NavMeshAgent agent;
    float state_time;
    float max_time_this_state;
    Vector3 motion_target;
    Transform object_of_interest;
    bool behaviour_activated;
    float missing_timer;
    bool dead;
    AudioSource source;
    bool anti_water_flag;
    float random_sound_timer = 10f;
    bool visible;

    Color normal_color = new Color(1, 1, 1, 1);
    Color transpanent_color = new Color(1, 1, 1, 0.4f);

    public event Action<Enemy> OnDeath;

    public Enemy Init(Transform ooi) {
        agent = GetComponent<NavMeshAgent>();
        agent.enabled = true;
        HideHighlight();

        object_of_interest = ooi;
        // A short first idle means the creature picks its first wander point after 0.5 seconds.
        Idle(0.5f);

        EventTrigger et = GetComponent<EventTrigger>();

        
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((data)=> { MainController.Instance.EnemyClick(this); });
        et.triggers.Add(entry);


        source = GetComponent<AudioSource>();
        // Only coward or aggressive creatures search for their target. Others stay passive unless
        // a hit activates them.
        if (is_coward || is_agressive)
            InitActive();

        return this;
    }

    public void InitActive() {
        StartCoroutine(crt_SerchForOOI());
    }

    public void TakeDamage(float value, IDamagable sender) {
        if (dead)
            return;

        // Whoever hits the creature becomes its target and activates it at once, through the
        // property so its speed (and a coward's water check) follow. The missing timer starts over;
        // with target_miss_time at zero, it drops the chase as soon as that timer reaches a full
        // tick.
        object_of_interest = (sender as MonoBehaviour).transform;
        if (!behaviour_activated)
            BehaviourActivated = true;
        missing_timer = 0;
        target_miss_time = 0;
        TakeDamage(value);
    }

    public void TakeDamage(float value) {
        if (dead)
            return;

        current_hp -= value;

        if (current_hp <= 0) {
            Death();
        }
        else {
            anim.SetTrigger("Damaged");
        }
    }

    public float GetCurrentHP() {
        return current_hp;
    }

    public float GetMaxHP() {
        return max_hp;
    }

    public void Attack() {
        if (dead)
            return;

        PlayerScript ps = object_of_interest.GetComponent<PlayerScript>();
        if (ps == null)
            return;

        ps.TakeDamage(attack_damage);
    }

    void Death() {
        anim.SetTrigger("Death");
        dead = true;
        enabled = false;
        agent.enabled = false;
        MessageQueue.Add(new Message(" killed", Icon, xp));
        if (OnDeath != null)
            OnDeath(this);
    }

    void Update() {
        // Invisible creatures freeze entirely. Visible is set from their renderer by
        // NPCDestructor.
        if (dead || !visible)
            return;
        if (BehaviourActivated)
            ActiveBehaviourUpdate();
        else
            PassiveBehaviourUpdate();

        anim.SetFloat("Speed", GetSpeed());
    }

    void HideHighlight() {
        find_zone.gameObject.SetActive(false);
        target_zone.gameObject.SetActive(false);
    }

    void AuxHighlight() {
        target_zone.transform.Rotate(0, 0, 1);
        target_zone.transform.position = motion_target;
        Debug.DrawLine(transform.position, target_zone.transform.position);
    }

    void ActiveBehaviourUpdate() {
        if (is_coward)
            CowardBehaviourUpdate();
        else
            AgressiveBehaviourUpdate();
    }

    void CowardBehaviourUpdate() {
        if (!anti_water_flag) {
            // The target point mirrors the threat through the creature. At (0,0,0) with the threat
            // at (2,0,0), it runs toward (-2,0,0). This is skipped while anti_water_flag is set,
            // so the escape point from the water check is kept.
            motion_target = Position  + (Position - object_of_interest.position);
        }

        agent.SetDestination(motion_target);
    }

    void AgressiveBehaviourUpdate() {

        float dist = Vector3.Distance(transform.position, object_of_interest.position);

        bool inRange = dist < attack_range;
        // StartAttack fires only on the frame InAttackRange changes from false to true, not on
        // every frame in range.
        if (inRange && !anim.GetBool("InAttackRange"))
            anim.SetTrigger("StartAttack");
        anim.SetBool("InAttackRange", inRange);

        motion_target = object_of_interest.position;
        // In range, the destination is the creature's own position, so it stops. Each frame it
        // turns 10% of the way toward the target.
        agent.SetDestination(inRange ? Position : object_of_interest.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(object_of_interest.transform.position - transform.position), 0.1f);
    }

    void PassiveBehaviourUpdate() {
        state_time += Time.deltaTime;

        // With no clips, the timer stays at zero and nothing plays.
        if (random_sound_timer <= 0) {
            if (random_sounds.Length > 0) {
                random_sound_timer = UnityEngine.Random.Range(10f, 20f);
                source.clip = random_sounds[UnityEngine.Random.Range(0, random_sounds.Length)];
                source.Play();
            }
        }
        else {
            random_sound_timer -= Time.deltaTime;
        }

        if (state_time > max_time_this_state)
            ChangeState();

        agent.SetDestination(motion_target);
    }

    void ChangeState() {
        // There is a 30% chance to stay in place, otherwise a new point is requested. The next
        // change comes after 3 to 9 seconds.
        motion_target = UnityEngine.Random.value > 0.7f ? transform.position : TargetPointRequest();
        state_time = 0;
        max_time_this_state = UnityEngine.Random.Range(3f, 9f);
    }

    void Idle(float time = 0) {
        
        motion_target = transform.position;
        state_time = 0;
        // A time of 0 means a random 3 to 9 second idle.
        max_time_this_state = time == 0 ? UnityEngine.Random.Range(3f, 9f) : time;
    }

    IEnumerator crt_CowardAntiWaterCheck() {
        WaitForSeconds wfs = new WaitForSeconds(1);
        while (true) {
            if (dead)
                break;
            // Each second, any water collider within radius 1 switches the creature to an escape
            // point. The loop ends once the creature is within 3 units of that point, which also
            // clears the flag.
            Collider[] colliders = Physics.OverlapSphere(transform.position, 1, water_mask);
            if (colliders.Length > 0) {
                anti_water_flag = true;
                motion_target = TargetPointRequest();
            }

            if (anti_water_flag && Vector3.Distance(transform.position, motion_target) < 3) {
                anti_water_flag = false;
                break;
            }
            yield return wfs;
        }
    }

    IEnumerator crt_SerchForOOI() {
        float tick_time = 1;
        WaitForSeconds wfs = new WaitForSeconds(tick_time);
        while (true) {
            if (dead)
                break;
            // The search activates the creature within target_find_distance. Each one-second tick
            // out of range adds 1 to missing_timer, which resets only on activation. With
            // target_miss_time at 3, the fourth tick out of range gives 4 > 3 and deactivates it.
            if (!BehaviourActivated && Vector3.Distance(transform.position, object_of_interest.position) < target_find_distance) {
                BehaviourActivated = true;
                missing_timer = 0;
            }

            if (BehaviourActivated && Vector3.Distance(transform.position, object_of_interest.position) > target_find_distance) {
                missing_timer += tick_time;
            }

            if (missing_timer > target_miss_time) {
                BehaviourActivated = false;
            }

            yield return wfs;
        }
    }

    public Vector3 Position {
        get { return transform.position; }
        set { transform.position = value; }
    }

    public bool BehaviourActivated {
        get { return behaviour_activated; }
        set {
            behaviour_activated = value;
            if (behaviour_activated && is_coward) {
                // The coroutine is started by name so that StopCoroutine with the same name can
                // stop it.
                StartCoroutine("crt_CowardAntiWaterCheck");
            }

            if (!behaviour_activated && is_coward) {
                StopCoroutine("crt_CowardAntiWaterCheck");
            }

            agent.speed = value ? active_speed : passive_speed;
        }
    }

    float GetSpeed() {
        // This is the velocity's length divided by agent.speed. A velocity of 2 at speed 4 feeds
        // 0.5 to the animator.
        return Vector3.Distance(agent.velocity + transform.position, transform.position) / agent.speed;
    }

    public bool Dead {
        get { return dead; }
    }

    public bool IsContainer {
        // The creature counts as a container only when it has a non-empty loot list.
        get { return !(loot_info == null || loot_info.list.Count == 0); }
    }

    public LootV2 LootInfo {
        get { return loot_info; }
    }

    public bool Visible { get {
            return visible;
        } set {
            visible = value;
            anim.enabled = value;
            agent.enabled = value;
        } }
}
