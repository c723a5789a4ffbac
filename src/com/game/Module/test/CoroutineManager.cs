using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.test
{
    /// <summary>
    /// Runs coroutines for code that is not a MonoBehaviour, on a hidden object that lives across
    /// scenes. Started tasks can be stopped one by one, by method name, or all at once (except the
    /// ones started with keep).
    /// </summary>
    public class CoroutineManager
    {
        private static Runner runner;
        private static readonly List<CoroutineTask> tasks = new List<CoroutineTask>();

        private class Runner : MonoBehaviour
        {
        }

        private static Runner Host
        {
            get
            {
                if (runner == null)
                {
                    GameObject go = new GameObject("CoroutineManager");
                    Object.DontDestroyOnLoad(go);
                    runner = go.AddComponent<Runner>();
                    tasks.Clear();
                }
                return runner;
            }
        }

        public static CoroutineTask StartCoroutine(IEnumerator routine, bool keep = false)
        {
            Runner host = Host;
            CoroutineTask task = new CoroutineTask(routine, keep);
            tasks.Add(task);
            host.StartCoroutine(task.Run());
            return task;
        }

        /// <summary>
        /// Runs routine on the hidden object without keeping track of it.
        /// </summary>
        public static Coroutine StartCoroutineNoManager(IEnumerator routine)
        {
            return Host.StartCoroutine(routine);
        }

        public static void StopCoroutine(CoroutineTask task)
        {
            if (task == null) return;
            task.Stop();
            tasks.Remove(task);
        }

        /// <summary>
        /// Stops every task whose iterator method has this name.
        /// </summary>
        public static void StopCoroutine(string methodName)
        {
            foreach (CoroutineTask task in tasks.ToArray())
            {
                if (task.Name == methodName) StopCoroutine(task);
            }
        }

        public static void StopAllCoroutine()
        {
            foreach (CoroutineTask task in tasks.ToArray())
            {
                if (!task.Keep) StopCoroutine(task);
            }
        }

        internal static void Remove(CoroutineTask task)
        {
            tasks.Remove(task);
        }
    }
}
