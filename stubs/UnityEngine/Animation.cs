// Stand-in for the Unity engine: Animation, Animator, clips and particle systems. Nothing is animated:
// playing marks a clip as playing for its length in game time (its events fire as that time passes
// them), and the rest keeps what is set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public enum AnimationCullingType
    {
        AlwaysAnimate,
        BasedOnRenderers
    }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; } = "";
        public string stringParameter { get; set; } = "";
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
    }

    public class AnimationClip : Object
    {
        private readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public float length { get; set; }
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;

        public AnimationEvent[] events
        {
            get { return m_Events.ToArray(); }
            set { m_Events.Clear(); if (value != null) m_Events.AddRange(value); }
        }

        public void AddEvent(AnimationEvent evt)
        {
            m_Events.Add(evt);
        }
    }

    public class AnimationState
    {
        internal float m_StartTime;
        internal bool m_Playing;
        internal float m_Fired;   // the clip time up to which its events have fired

        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        /// <summary>
        /// Time is worked out from Time.time since the start, so a change of speed rescales time
        /// already played; in Unity a new speed only affects time from then on.
        /// </summary>
        public float time
        {
            get { return m_Playing ? (Time.time - m_StartTime) * speed : 0f; }
            set { m_StartTime = Time.time - (speed != 0f ? value / speed : 0f); m_Fired = value; }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        private static readonly List<Animation> s_Playing = new List<Animation>();
        private readonly List<AnimationState> m_States = new List<AnimationState>();

        /// <summary>Not Unity's: the clips a placeholder model's missing art would carry, named by the
        /// game for the Animation (null: only those asked for); they are there when it is enumerated.</summary>
        public static Func<Animation, IEnumerable<string>> placeholderClips;

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }
        public AnimationCullingType cullingType { get; set; }

        public AnimationState this[string name]
        {
            get { return State(name); }
        }

        // On a placeholder model every clip asked for is there: a blank clip of one second.
        private AnimationState State(string name)
        {
            AnimationState s = Find(name);
            if (s == null && name != null && m_GameObject != null && m_GameObject.m_Placeholder)
            {
                AnimationClip blank = new AnimationClip();
                blank.name = name;
                blank.length = 1f;
                AddClip(blank, name);
                s = Find(name);
            }
            return s;
        }

        private AnimationState Find(string name)
        {
            foreach (AnimationState s in m_States)
            {
                if (s.name == name) return s;
            }
            return null;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = Find(newName);
            if (s == null)
            {
                s = new AnimationState();
                s.name = newName;
                m_States.Add(s);
            }
            s.clip = clip;
        }

        public void RemoveClip(string clipName)
        {
            m_States.RemoveAll(delegate (AnimationState s) { return s.name == clipName; });
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = State(name);
            return s != null ? s.clip : null;
        }

        public int GetClipCount()
        {
            return m_States.Count;
        }

        private static bool Running(AnimationState s)
        {
            return s.m_Playing && (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || s.time < s.length);
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in m_States)
                {
                    if (Running(s)) return true;
                }
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = State(name);
            return s != null && Running(s);
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string animation)
        {
            AnimationState s = State(animation);
            if (s == null) return false;
            // Every other state stops, whatever its layer, and a clip already playing restarts;
            // Unity stops only the same layer and does not rewind a clip that is already playing.
            foreach (AnimationState o in m_States) o.m_Playing = false;
            s.m_Playing = true;
            s.enabled = true;
            s.m_StartTime = Time.time;
            s.m_Fired = -1f;
            if (!s_Playing.Contains(this)) s_Playing.Add(this);
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        /// <summary>
        /// No blend takes place: fadeLength is ignored and the clip switches at once, while Unity
        /// fades over that length.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        // Plays the clip when nothing else plays (the queue itself is not kept).
        public AnimationState PlayQueued(string animation)
        {
            if (!isPlaying) Play(animation);
            return State(animation);
        }

        public void Stop()
        {
            foreach (AnimationState s in m_States) s.m_Playing = false;
        }

        public void Stop(string name)
        {
            AnimationState s = State(name);
            if (s != null) s.m_Playing = false;
        }

        public void Rewind()
        {
            foreach (AnimationState s in m_States) s.m_StartTime = Time.time;
        }

        /// <summary>
        /// Nothing is sampled; Unity's Sample applies the current pose to the object.
        /// </summary>
        public void Sample()
        {
        }

        public IEnumerator GetEnumerator()
        {
            if (placeholderClips != null && m_GameObject != null && m_GameObject.m_Placeholder)
            {
                foreach (string name in placeholderClips(this) ?? new string[0]) State(name);
            }
            return m_States.ToArray().GetEnumerator();
        }

        // Each frame (the player loop, after Update): the events of a playing clip whose times its
        // time has passed since the last frame, once a pass (each loop of a looping clip).
        internal static void FireEvents()
        {
            foreach (Animation a in s_Playing.ToArray())
            {
                if (a.m_Destroyed || a.m_GameObject == null || a.m_GameObject.m_Destroyed || !a.m_States.Exists(s => s.m_Playing)) s_Playing.Remove(a);
                else if (a.IsLive) a.FireEvents(a.m_States.Find(s => s.m_Playing));
            }
        }

        private void FireEvents(AnimationState s)
        {
            float from = s.m_Fired, to = s.time, start = s.m_StartTime;
            s.m_Fired = to;
            if (s.clip == null || s.length <= 0f) return;
            bool loop = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong;
            for (float pass = loop ? Mathf.Floor(Math.Max(from, 0f) / s.length) * s.length : 0f; pass <= to; pass += s.length)
            {
                foreach (AnimationEvent e in s.clip.events)
                {
                    if (pass + e.time <= from || pass + e.time > to) continue;
                    SendEvent(e);
                    // an event that plays another clip (or this one again) ends this pass
                    if (!s.m_Playing || s.m_StartTime != start) return;
                }
                if (!loop) return;
            }
        }

        // As SendMessage, with the parameter that the receiver's one argument takes (int, float,
        // string, the event or the object), or none.
        private void SendEvent(AnimationEvent e)
        {
            object arg = null;
            foreach (Component c in m_GameObject.m_Components)
            {
                MethodInfo m = c is MonoBehaviour ? PlayerLoop.FindMethod(c.GetType(), e.functionName, 1) : null;
                if (m == null) continue;
                Type p = m.GetParameters()[0].ParameterType;
                arg = p == typeof(int) ? e.intParameter : p == typeof(float) ? e.floatParameter : p == typeof(string) ? e.stringParameter
                    : p == typeof(AnimationEvent) ? e : (object)e.objectReferenceParameter;
                break;
            }
            m_GameObject.SendMessage(e.functionName, arg);
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;
        public string currentState { get; private set; }

        public void Play(string stateName)
        {
            currentState = stateName;
        }

        public void Play(string stateName, int layer)
        {
            currentState = stateName;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentState = stateName;
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            currentState = stateName;
        }

        /// <summary>
        /// A trigger stays set until ResetTrigger, because no state machine runs here to consume
        /// it, as Unity's Animator does on a transition.
        /// </summary>
        public void SetTrigger(string name) { m_Parameters[name] = true; }
        public void ResetTrigger(string name) { m_Parameters.Remove(name); }
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public bool GetBool(string name) { object v; return m_Parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        public float GetFloat(string name) { object v; return m_Parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public int GetInteger(string name) { object v; return m_Parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
    }

    public class ParticleSystem : Component
    {
        private bool m_Playing;

        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get { return m_Playing; } }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public void Play() { m_Playing = true; }
        public void Play(bool withChildren) { m_Playing = true; }
        public void Stop() { m_Playing = false; }
        public void Stop(bool withChildren) { m_Playing = false; }
        public void Pause() { m_Playing = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        /// <summary>
        /// Alive only while playing, so Stop or Pause makes it dead at once; in Unity a stopped
        /// system is alive until its particles die, and a paused one is still alive. Simulate and
        /// Clear do nothing here.
        /// </summary>
        public bool IsAlive() { return m_Playing; }
        public bool IsAlive(bool withChildren) { return m_Playing; }

        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public MinMaxCurve startSize
            {
                get { return m_System.startSize; }
                set { m_System.startSize = value.constant; }
            }

            public MinMaxCurve startSpeed
            {
                get { return m_System.startSpeed; }
                set { m_System.startSpeed = value.constant; }
            }

            public MinMaxCurve startLifetime
            {
                get { return m_System.startLifetime; }
                set { m_System.startLifetime = value.constant; }
            }

            public float duration
            {
                get { return m_System.duration; }
                set { m_System.duration = value; }
            }

            public bool loop
            {
                get { return m_System.loop; }
                set { m_System.loop = value; }
            }
        }

        public struct MinMaxCurve
        {
            public float constant { get; set; }

            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve(constant);
            }
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// length is set on its own, apart from samples and frequency; Unity's length is read-only
        /// and equals samples divided by frequency.
        /// </summary>
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 1;
        public int frequency { get; set; } = 44100;
    }

}
