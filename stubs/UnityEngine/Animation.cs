// Stand-in for Unity's legacy Animation component and its clips, states and clip events.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    /// <summary>A clip: its length and the events sent by name while it plays.</summary>
    public class AnimationClip : Object
    {
        public float length;
        readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
        public AnimationEvent[] events { get { return eventList.ToArray(); } }
        public void AddEvent(AnimationEvent e) { eventList.Add(e); }
    }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
        public int intParameter;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f, time;
        public WrapMode wrapMode;
        public float length { get { return clip.length; } }
    }

    /// <summary>Plays one named state at a time, then the queued ones; time runs in Update and the
    /// clip's events go to the object by SendMessage.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        readonly Queue<AnimationState> queue = new Queue<AnimationState>();
        AnimationState current;
        public AnimationClip clip;
        public WrapMode wrapMode;

        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
        public bool isPlaying { get { return current != null; } }
        public int GetClipCount() { return states.Count; }
        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
        public AnimationClip GetClip(string name) { return this[name]?.clip; }
        public void AddClip(AnimationClip c, string name)
        {
            states.RemoveAll(s => s.name == name);
            states.Add(new AnimationState { name = name, clip = c });
        }
        public bool Play(string name)
        {
            var s = this[name];
            if (s == null) return false;
            queue.Clear();
            Begin(s);
            return true;
        }
        /// <summary>
        /// Switches at once with no blending, where Unity fades the new state in over a fade
        /// length. A name that is already current keeps playing.
        /// </summary>
        public void CrossFade(string name) { if (current == null || current.name != name) Play(name); }
        public void PlayQueued(string name)
        {
            var s = this[name] ?? throw new ArgumentException("no clip " + name);
            if (current == null) Begin(s); else queue.Enqueue(s);
        }
        void Begin(AnimationState s) { current = s; s.time = 0; }
        void Update()
        {
            if (current == null) return;
            float from = current.time;
            current.time += Time.deltaTime * current.speed;
            foreach (var e in current.clip.events)
                if (e.time >= from && e.time < current.time) gameObject.SendMessage(e.functionName, e.intParameter, SendMessageOptions.DontRequireReceiver);
            if (current.time < current.length) return;
            if (current.wrapMode == WrapMode.Loop && current.length > 0) current.time -= current.length;
            else if (queue.Count > 0) Begin(queue.Dequeue());
            else current = null;
        }
    }

    /// <summary>A shader by name; none are compiled here.</summary>
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, while Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f);
                return v;
            }
        }
    }
}
