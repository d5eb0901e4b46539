/*
 * Drives player audio on three sources. The walk source keeps the walk clip and its volume follows
 * Speed, PlayAction plays the clip paired with an action name, and TakeDamage plays a random hurt
 * clip.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using Random = System.Random;

/// <summary>
/// Sound management.
/// </summary>
public class PlayerSounds : MonoBehaviour
{

    [Header("Clips")]
    public AudioClip walk;
    public AudioClip[] take_damage;
    public ActionSounds[] action_sounds;

    [Header("Sources")]
    public AudioSource walk_src;
    public AudioSource action_src;
    public AudioSource take_damage_src;

    float speed;

    public float Speed
    {
        get { return speed; }
        set
        {
            speed = value;
            walk_src.volume = speed;
        }
    }

    void Start()
    {
        walk_src.clip = walk;
    }

    public void PlayAction(string action_name)
    {
        //проходмся по всем парам: Имя действия + Клип, если имя совпадает, то ставим клип на источник и играем его, выходим из цикла
        foreach (var a in action_sounds)
        {
            if (a.ActionName == action_name)
            {
                action_src.clip = a.Clip;
                break;
            }
        }
        // If no name matches, the clip already on the source is played again.
        action_src.Play();
    }

    public void TakeDamage()
    {
        // Rapid hits don't cut off or stack a hurt sound that is still playing.
        if (take_damage_src.isPlaying)
            return;

        // The integer Range excludes its maximum, so the index runs from 0 to Length - 1.
        take_damage_src.clip = take_damage[UnityEngine.Random.Range(0, take_damage.Length)];
        take_damage_src.Play();
    }

    [Serializable]
    public class ActionSounds
    {
        public string ActionName;
        public AudioClip Clip;
    }
}
