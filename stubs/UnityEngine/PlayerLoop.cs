// Stand-in for the Unity engine: the player loop. One Step() is one frame: Time advances, pending
// Start() calls run, then Update, Invoke timers, coroutines, the animation events, LateUpdate,
// end-of-frame coroutines and the deferred Destroy calls. The host program and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float DefaultDeltaTime = 1f / 30f;

        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<Behaviour> s_PendingStart = new List<Behaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<DestroyEntry> s_Destroys = new List<DestroyEntry>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        private class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }

        private class DestroyEntry
        {
            public Object obj;
            public float time;
        }

        /// <summary>Runs one frame of 1/30 s.</summary>
        public static void Step()
        {
            Step(DefaultDeltaTime);
        }

        /// <summary>Runs one frame of dt seconds (unscaled).</summary>
        public static void Step(float dt)
        {
            // This loop never calls FixedUpdate and has no fixed timestep. Unity runs FixedUpdate
            // and its physics step zero or more times per frame before Update.
            Time.Advance(dt);
            RunStarts();
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.m_Started && mb.IsLive) Call(mb, "Update");
            }
            RunInvokes();
            RunCoroutines(false);
            Animation.FireEvents();
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.m_Started && mb.IsLive) Call(mb, "LateUpdate");
            }
            RunCoroutines(true);
            RunDestroys();
        }

        /// <summary>Destroys every object and clears the loop; the clock runs on (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed && go.transform.m_Parent == null) go.DestroyNow();
            }
            s_Objects.Clear();
            s_PendingStart.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            Resources.ClearCache();
            Time.ResetClock();
        }

        // ---- objects ----

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static void Unregister(GameObject go)
        {
            s_Objects.Remove(go);
        }

        // Every live object of the scene (not prefab assets), in creation order.
        internal static List<GameObject> SceneObjects()
        {
            List<GameObject> result = new List<GameObject>(s_Objects.Count);
            foreach (GameObject go in s_Objects)
            {
                if (!go.m_Destroyed && !go.transform.root.gameObject.m_IsAsset) result.Add(go);
            }
            return result;
        }

        // Destroys the scene objects that were not marked DontDestroyOnLoad (a scene change).
        internal static void UnloadScene()
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroy) go.DestroyNow();
            }
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> result = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null) result.Add(mb);
                }
            }
            return result;
        }

        // ---- lifecycle calls ----

        internal static void QueueStart(Behaviour b)
        {
            s_PendingStart.Add(b);
        }

        private static void RunStarts()
        {
            // Start() may create objects whose Start is due too.
            for (int guard = 0; guard < 100 && s_PendingStart.Count > 0; guard++)
            {
                List<Behaviour> pending = new List<Behaviour>(s_PendingStart);
                s_PendingStart.Clear();
                bool any = false;
                foreach (Behaviour b in pending)
                {
                    if (b.m_Destroyed) continue;
                    if (!b.IsLive)
                    {
                        s_PendingStart.Add(b);
                        continue;
                    }
                    any = true;
                    b.m_StartQueued = false;
                    b.m_Started = true;
                    Call(b, "Start");
                }
                if (!any) break;
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            Dictionary<string, MethodInfo> methods;
            if (!s_Methods.TryGetValue(type, out methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                s_Methods[type] = methods;
            }
            string key = paramCount == 0 ? name : name + "|" + paramCount;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == paramCount && !m.ContainsGenericParameters)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        // Calls a parameterless message method (Awake, Start, Update, ...) if the type has one; an
        // IEnumerator result is started as a coroutine; an exception is logged and the loop goes on.
        internal static void Call(Behaviour b, string method)
        {
            MethodInfo m = FindMethod(b.GetType(), method, 0);
            if (m == null) return;
            object result = Invoke(b, m, null);
            IEnumerator routine = result as IEnumerator;
            MonoBehaviour mb = b as MonoBehaviour;
            if (routine != null && mb != null && !mb.m_Destroyed) mb.StartCoroutine(routine);
        }

        // SendMessage: calls the method with the value (or with no argument) when the type has it.
        internal static bool CallMessage(MonoBehaviour mb, string method, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), method, 1);
            object[] args = new object[] { value };
            if (m == null || (value == null && m.GetParameters()[0].ParameterType.IsValueType)
                || (value != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
            {
                m = FindMethod(mb.GetType(), method, 0);
                args = null;
            }
            if (m == null) return false;
            object result = Invoke(mb, m, args);
            IEnumerator routine = result as IEnumerator;
            if (routine != null && !mb.m_Destroyed) mb.StartCoroutine(routine);
            return true;
        }

        private static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // ---- coroutines ----

        internal static void StartCoroutine(Coroutine co)
        {
            s_Coroutines.Add(co);
            Advance(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Coroutine co, IEnumerator routine, string methodName)
        {
            foreach (Coroutine c in s_Coroutines)
            {
                if (c.m_Owner != owner || c.m_Done) continue;
                if (co != null && c != co) continue;
                if (routine != null && c.m_Root != routine) continue;
                if (methodName != null && c.m_MethodName != methodName) continue;
                c.m_Done = true;
            }
            if (co != null) co.m_Done = true;
        }

        // Runs the coroutine until its next wait (or its end).
        private static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (co.m_Stack.Count == 0)
                {
                    co.m_Done = true;
                    break;
                }
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                    break;
                }
                if (co.m_Done) break;
                if (!more)
                {
                    co.m_Stack.Pop();
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = current;
                co.m_ResumeFrame = Time.frameCount + 1;
                WaitForSeconds wfs = current as WaitForSeconds;
                if (wfs != null) co.m_WaitUntil = Time.time + wfs.m_Seconds;
                return;
            }
            s_Coroutines.Remove(co);
        }

        private static bool IsReady(Coroutine co, bool endOfFrame)
        {
            object wait = co.m_Wait;
            if (wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (wait is WaitForSeconds) return Time.time >= co.m_WaitUntil;
            Coroutine other = wait as Coroutine;
            if (other != null) return other.m_Done;
            AsyncOperation op = wait as AsyncOperation;
            if (op != null) return op.isDone;
            return Time.frameCount >= co.m_ResumeFrame;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done)
                {
                    s_Coroutines.Remove(co);
                    continue;
                }
                // A coroutine stops here only when its owner is destroyed, so coroutines keep
                // running on deactivated objects. Unity also stops a MonoBehaviour's coroutines
                // when its GameObject is deactivated.
                if (co.m_Owner == null || co.m_Owner.m_Destroyed)
                {
                    co.m_Done = true;
                    s_Coroutines.Remove(co);
                    continue;
                }
                if (!IsReady(co, endOfFrame)) continue;
                if (endOfFrame && co.m_ResumeFrame > Time.frameCount + 1) continue;
                Advance(co);
                if (endOfFrame && !co.m_Done && co.m_Wait is WaitForEndOfFrame) co.m_ResumeFrame = Time.frameCount + 2;
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            InvokeEntry e = new InvokeEntry();
            e.owner = owner;
            e.method = method;
            e.time = Time.time + delay;
            e.repeat = repeat;
            s_Invokes.Add(e);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(delegate (InvokeEntry e) { return e.owner == (object)owner && (method == null || e.method == method); });
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (e.owner == (object)owner && (method == null || e.method == method)) return true;
            }
            return false;
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e)) continue;
                if (e.owner.m_Destroyed)
                {
                    s_Invokes.Remove(e);
                    continue;
                }
                if (Time.time < e.time) continue;
                if (e.repeat > 0f) e.time += e.repeat;
                else s_Invokes.Remove(e);
                MethodInfo m = FindMethod(e.owner.GetType(), e.method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    s_Invokes.Remove(e);
                    continue;
                }
                Invoke(e.owner, m, null);
            }
        }

        // ---- Destroy ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (obj.m_DestroyQueued && delay <= 0f)
            {
                foreach (DestroyEntry d in s_Destroys)
                {
                    if (d.obj == (object)obj) d.time = Math.Min(d.time, Time.time);
                }
                return;
            }
            obj.m_DestroyQueued = true;
            DestroyEntry e = new DestroyEntry();
            e.obj = obj;
            e.time = Time.time + delay;
            s_Destroys.Add(e);
        }

        private static void RunDestroys()
        {
            foreach (DestroyEntry e in s_Destroys.ToArray())
            {
                if (e.time > Time.time) continue;
                s_Destroys.Remove(e);
                if (!e.obj.m_Destroyed) e.obj.DestroyNow();
            }
        }
    }
}
