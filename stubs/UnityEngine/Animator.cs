// Stand-in for UnityEngine's Animator: parameters in dictionaries, and clips the host gives it: Play(name) or
// SetTrigger(name) starts the clip of that name, its events call methods on this GameObject as time passes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        public string loop_while_bool;   // while this bool parameter is true, the clip plays (again) as any clip ends
        public List<AnimationEvent> events = new List<AnimationEvent>();
    }

    public class Animator : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();

        [NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] AnimationClip current;
        [NonSerialized] float clip_time;
        [NonSerialized] List<AnimationEvent> pending = new List<AnimationEvent>();

        // A trigger starts its clip; without one it stays set (GetBool reads it), as no transition consumes it.
        public void SetTrigger(string name)
        {
            if (!Begin(name))
                bools[name] = true;
        }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }

        // Moves toward the value by deltaTime / dampTime of the gap.
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float cur = GetFloat(name);
            floats[name] = dampTime <= 0 ? value : cur + (value - cur) * Math.Min(1f, deltaTime / dampTime);
        }

        public void Play(string stateName) { Begin(stateName); }

        bool Begin(string name)
        {
            var clip = clips.Find(c => c != null && c.name == name);
            if (clip == null)
                return false;
            current = clip;
            clip_time = 0;
            pending = clip.events.OrderBy(e => e.time).ToList();
            return true;
        }

        void Update()
        {
            var clip = current;
            if (clip == null)
                return;
            clip_time += Time.deltaTime;
            while (current == clip && pending.Count > 0 && pending[0].time <= clip_time)
            {
                var e = pending[0];
                pending.RemoveAt(0);
                gameObject.SendMessage(e.functionName);
            }
            if (current != clip || clip_time < clip.length)
                return;
            // As the engine's state machine: at the end of a clip, the clip of a bool parameter still true plays (again).
            var next = clips.Find(c => c != null && !string.IsNullOrEmpty(c.loop_while_bool) && GetBool(c.loop_while_bool));
            if (next != null)
                Begin(next.name);
            else
                current = null;
        }
    }
}
