// Stand-in for UnityEngine's AudioSource: play state and position on unscaled time; nothing is heard.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;

        [NonSerialized] bool playing, paused;

        [field: NonSerialized] public float time { get; set; }
        public bool isPlaying { get { return playing && !paused; } }

        // Playing without a clip does nothing.
        public void Play()
        {
            playing = clip != null;
            paused = false;
            time = 0;
        }

        public void Stop()
        {
            playing = paused = false;
            time = 0;
        }

        public void Pause() { paused = playing; }
        public void UnPause() { paused = false; }

        void OnEnable()
        {
            if (playOnAwake && clip != null)
                Play();
        }

        void OnDisable() { Stop(); }

        // A clip that does not loop ends after its length.
        void Update()
        {
            if (!isPlaying)
                return;
            time += Time.unscaledDeltaTime;
            if (time < clip.length)
                return;
            if (!loop)
                Stop();
            else if (clip.length > 0)
                time %= clip.length;
        }
    }
}
