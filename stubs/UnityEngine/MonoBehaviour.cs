// Stand-in for the Unity engine: MonoBehaviour, the base of the game's scripts (coroutines and Invoke;
// the lifecycle calls Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy come from PlayerLoop).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout { get; set; }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                Coroutine dead = new Coroutine(this, routine, null);
                dead.m_Done = true;
                return dead;
            }
            Coroutine co = new Coroutine(this, routine, null);
            PlayerLoop.StartCoroutine(co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = PlayerLoop.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)m.Invoke(this, value == null ? null : new object[] { value });
            Coroutine co = StartCoroutine(routine);
            co.m_MethodName = methodName;
            return co;
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine)
        {
            return StartCoroutine(routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) PlayerLoop.StopCoroutines(this, routine, null, null);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine != null) PlayerLoop.StopCoroutines(this, null, routine, null);
        }

        public void StopCoroutine(string methodName)
        {
            if (methodName != null) PlayerLoop.StopCoroutines(this, null, null, methodName);
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.StopCoroutines(this, null, null, null);
        }

        // ---- Invoke ----

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            PlayerLoop.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            PlayerLoop.CancelInvoke(this, methodName);
        }

        public bool IsInvoking()
        {
            return PlayerLoop.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return PlayerLoop.IsInvoking(this, methodName);
        }
    }
}
