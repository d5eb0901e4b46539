/*
 * Wraps an AudioSource, added to the given script's GameObject, that loops one clip and fades its
 * volume toward a target. This class is not a component, so its owner must call Update every
 * frame. Stop only sets the target to zero, and Update then fades the sound out and stops
 * playback.
 */
using UnityEngine;

public class LoopingAudioSource {
  public AudioSource AudioSource { get; private set; }
  public float TargetVolume { get; private set; }

  public LoopingAudioSource(MonoBehaviour script, AudioClip clip) {
    AudioSource = script.gameObject.AddComponent<AudioSource>();
    AudioSource.loop = true;
    AudioSource.clip = clip;
    AudioSource.Stop();
    TargetVolume = 1;
  }

  public void Play(float targetVolume) {
    // The volume restarts from silence only when nothing is playing, so calling Play during a
    // fade-out reverses the fade without a jump.
    if (!AudioSource.isPlaying) {
      AudioSource.volume = 0;
      AudioSource.Play();
    }

    TargetVolume = targetVolume;
  }

  public void Stop() {
    TargetVolume = 0;
  }

  public void Update() {
    if (AudioSource.isPlaying) {
      // Each frame closes the gap by a fraction equal to deltaTime. At 60 fps, a fade from 0
      // toward 1 reaches about 0.017 after one frame.
      float newVolume = Mathf.Lerp(AudioSource.volume, TargetVolume, Time.deltaTime);
      AudioSource.volume = newVolume;

      // The lerp only nears zero, so a fade to silence stops once it cannot be heard.
      if (TargetVolume == 0 && newVolume < 0.001f) {
        AudioSource.Stop();
      }
    }
  }
}
