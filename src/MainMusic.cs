using UnityEngine;

/// <summary>
/// The music source; Volume is the music setting and the source's volume at once.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MainMusic : MonoBehaviour
{
    static AudioSource source;

    public static float Volume
    {
        set
        {
            StaticData.Music = value;
            if (source != null)
                source.volume = value;
        }
    }

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    // In Start, once the settings have been loaded.
    void Start()
    {
        source.volume = StaticData.Music;
    }
}
