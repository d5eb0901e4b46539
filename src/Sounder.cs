using UnityEngine;

/// <summary>
/// Plays the named sounds of Resources/Sounds at the sound volume setting.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Sounder : MonoBehaviour
{
    public static Sounder Instance;

    AudioSource source;

    void Awake()
    {
        Instance = this;
        source = GetComponent<AudioSource>();
    }

    public void Play(string sound_name)
    {
        source.clip = DefaultValues.Audio[sound_name];
        source.volume = StaticData.Sound;
        source.Play();
    }
}
