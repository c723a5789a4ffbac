// Stand-in for HOTween (Holoville.HOTween, a tween engine): To, TweenParms.Prop/Delay, Sequence
// with SequenceParms.Loops. Tweens run over frames: a MonoBehaviour on a hidden GameObject advances
// them by Time.deltaTime and sets the target's named property (or field) by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal float delay;

        public TweenParms Prop(string propertyName, object endValue)
        {
            props.Add(new KeyValuePair<string, object>(propertyName, endValue));
            return this;
        }

        public TweenParms Delay(float delay)
        {
            this.delay = delay;
            return this;
        }
    }

    public class SequenceParms
    {
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;

        public SequenceParms Loops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }
    }

    /// <summary>
    /// Moves the target's properties from the values they have when the tween starts (after its
    /// delay) to the end values, linearly over the duration.
    /// </summary>
    public class Tweener
    {
        private readonly object target;
        private readonly float duration;
        private readonly TweenParms parms;
        private object[] startValues;
        private float elapsed;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
        }

        internal void Rewind()
        {
            elapsed = 0f;
        }

        /// <summary>
        /// Advances by dt (backwards: from the end values back to the start values, with the delay
        /// after the move) and returns true when the tween is done.
        /// </summary>
        internal bool Advance(float dt, bool backwards)
        {
            elapsed += dt;
            float moveTime = backwards ? elapsed : elapsed - parms.delay;
            if (moveTime < 0f) return false;
            if (startValues == null)
            {
                startValues = new object[parms.props.Count];
                for (int i = 0; i < startValues.Length; i++)
                {
                    startValues[i] = GetMember(parms.props[i].Key);
                }
            }
            float t = duration > 0f ? Math.Min(1f, moveTime / duration) : 1f;
            for (int i = 0; i < startValues.Length; i++)
            {
                object from = startValues[i];
                object to = parms.props[i].Value;
                SetMember(parms.props[i].Key, backwards ? Lerp(to, from, t) : Lerp(from, to, t));
            }
            return elapsed >= parms.delay + duration;
        }

        private object GetMember(string name)
        {
            Type type = target.GetType();
            PropertyInfo property = type.GetProperty(name);
            if (property != null) return property.GetValue(target, null);
            return type.GetField(name).GetValue(target);
        }

        private void SetMember(string name, object value)
        {
            Type type = target.GetType();
            PropertyInfo property = type.GetProperty(name);
            if (property != null)
            {
                property.SetValue(target, value, null);
            }
            else
            {
                type.GetField(name).SetValue(target, value);
            }
        }

        /// <summary>
        /// Only Vector3, Vector2, Color and values convertible to float are handled here, always
        /// linearly; HOTween applies an ease type to each tween and has plug-ins for types such as
        /// Quaternion and Rect, which in this stub would fail in Convert.ToSingle.
        /// </summary>
        private static object Lerp(object from, object to, float t)
        {
            if (to is Vector3)
            {
                Vector3 a = (Vector3)from;
                Vector3 b = (Vector3)to;
                return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
            }
            if (to is Vector2)
            {
                Vector2 a = (Vector2)from;
                Vector2 b = (Vector2)to;
                return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
            }
            if (to is Color)
            {
                Color a = (Color)from;
                Color b = (Color)to;
                return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
            }
            float fa = Convert.ToSingle(from);
            float fb = Convert.ToSingle(to);
            return Convert.ChangeType(fa + (fb - fa) * t, from.GetType());
        }
    }

    /// <summary>
    /// Plays its tweens one after another, loops times; with Yoyo every second loop plays them
    /// backwards in reverse order.
    /// </summary>
    public class Sequence
    {
        private readonly SequenceParms parms;
        private readonly List<Tweener> items = new List<Tweener>();
        private int loop;
        private int current;

        public Sequence(SequenceParms parms)
        {
            this.parms = parms;
        }

        public void Append(Tweener tween)
        {
            HOTween.Stop(tween);
            items.Add(tween);
        }

        public void Play()
        {
            HOTween.Play(this);
        }

        internal bool Advance(float dt)
        {
            // A loops value of -1 makes HOTween repeat a sequence endlessly, but here this test
            // fails at once and the sequence is treated as finished on its first update.
            while (loop < parms.loops)
            {
                bool backwards = parms.loopType == LoopType.Yoyo && loop % 2 == 1;
                if (current < items.Count)
                {
                    Tweener item = items[backwards ? items.Count - 1 - current : current];
                    if (!item.Advance(dt, backwards)) return false;
                    dt = 0f;
                    current++;
                    continue;
                }
                current = 0;
                loop++;
                foreach (Tweener tween in items)
                {
                    tween.Rewind();
                }
            }
            return true;
        }
    }

    public class HOTween : MonoBehaviour
    {
        private static HOTween driver;
        private static readonly List<Tweener> tweens = new List<Tweener>();
        private static readonly List<Sequence> sequences = new List<Sequence>();

        /// <summary>
        /// All three arguments are ignored in this stub, which only makes the hidden driver object;
        /// HOTween uses them to set how its manager instance is kept, named and overwritten.
        /// </summary>
        public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager)
        {
            EnsureDriver();
        }

        /// <summary>
        /// Makes a tween of target's properties and starts it (a Sequence it is appended to takes
        /// it over).
        /// </summary>
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            EnsureDriver();
            Tweener tween = new Tweener(target, duration, parms);
            tweens.Add(tween);
            return tween;
        }

        internal static void Stop(Tweener tween)
        {
            tweens.Remove(tween);
        }

        internal static void Play(Sequence sequence)
        {
            EnsureDriver();
            if (!sequences.Contains(sequence)) sequences.Add(sequence);
        }

        private static void EnsureDriver()
        {
            if (driver != null) return;
            // A destroyed driver means the scene was torn down: its tweens go with it.
            tweens.Clear();
            sequences.Clear();
            GameObject go = new GameObject("HOTween");
            go.hideFlags = HideFlags.HideAndDontSave;
            DontDestroyOnLoad(go);
            driver = go.AddComponent<HOTween>();
        }

        private void Update()
        {
            if (driver != this) return;
            float dt = Time.deltaTime;
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tween.Advance(dt, false)) tweens.Remove(tween);
            }
            foreach (Sequence sequence in sequences.ToArray())
            {
                if (sequence.Advance(dt)) sequences.Remove(sequence);
            }
        }
    }
}
