using UnityEngine;

/// <summary>
/// The rain sound: a loop played at RainIntensity, faded out at 0.
/// </summary>
public class MyRainScript : MonoBehaviour
{
    public AudioClip rain_sound;

    LoopingAudioSource loop;

    public float RainIntensity
    {
        set
        {
            if (value > 0)
                loop.Play(value);
            else
                loop.Stop();
        }
    }

    void Awake()
    {
        loop = new LoopingAudioSource(this, rain_sound);
    }

    void Update()
    {
        loop.Update();
    }
}
