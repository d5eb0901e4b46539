/*
 * Receives animation events for a creature. Attack forwards to the parent Enemy. AttackEnded steps
 * the AttackType blend value to a neighbouring attack index over swap_time frames, then plays the
 * roar or attack clip.
 */
using System.Collections;
using UnityEngine;

public class NPCAnimations : MonoBehaviour {

    public AudioClip attack_clip;
    public AudioClip roar_clip;
    public AudioSource source;

    float current_at;
    float target_at;
    public float swap_time = 10;
    public int attack_types;
    public int idle_types;
    public int roar_state;

    Enemy enemy_script;
    Animator anim;

    void Start() {
        enemy_script = GetComponentInParent<Enemy>();
        anim = GetComponent<Animator>();
    }

    public void Attack() {
        enemy_script.Attack();
    }

    public void AttackEnded() {
        StartCoroutine(crt_SwapAttack());
    }

    public void IdleEnded() {

    }

    IEnumerator crt_SwapAttack() {
        // With 3 attack types, index 0 moves up, index 2 moves down, and index 1 picks a direction
        // at random.
        current_at = Mathf.Clamp(Mathf.Round(current_at), 0, attack_types - 1);
        float sign = current_at <= 0 ? 1 : current_at >= attack_types - 1 ? -1 : UnityEngine.Random.value > 0.5f ? 1 : -1;
        target_at = current_at + sign;
        // With swap_time 10, the value moves 0.1 per frame for 10 frames. It is then set exactly
        // to the target so rounding leaves no drift.
        float step = sign / swap_time;
        for (int i = 0; i < swap_time; i++) {
            current_at += step;
            anim.SetFloat("AttackType", current_at);
            yield return null;
        }
        anim.SetFloat("AttackType", target_at);
        current_at = target_at;

        if (source != null) {
            source.clip = current_at == roar_state ? roar_clip : attack_clip;
            source.Play();
        }
    }
}
