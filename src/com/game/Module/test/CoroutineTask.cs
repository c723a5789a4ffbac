using System.Collections;

namespace com.game.module.test
{
    /// <summary>
    /// One coroutine run by CoroutineManager. Running is true until the routine ends or Stop is
    /// called; Name is the routine's method name (for stopping by name).
    /// </summary>
    public class CoroutineTask
    {
        private readonly IEnumerator routine;
        private bool stopped;

        public CoroutineTask(IEnumerator routine, bool keep)
        {
            this.routine = routine;
            Keep = keep;
            Running = true;
            Name = NameOf(routine);
        }

        public bool Running { get; private set; }

        /// <summary>
        /// Not stopped by CoroutineManager.StopAllCoroutine.
        /// </summary>
        public bool Keep { get; private set; }

        public string Name { get; private set; }

        public void Stop()
        {
            stopped = true;
            Running = false;
        }

        /// <summary>
        /// Steps the routine, passing on what it yields, until it ends or is stopped.
        /// </summary>
        public IEnumerator Run()
        {
            while (!stopped && routine.MoveNext())
            {
                yield return routine.Current;
            }
            Running = false;
            CoroutineManager.Remove(this);
        }

        /// <summary>
        /// An iterator method's object is of a compiler-made type named like "&lt;ShowEffect&gt;d__12".
        /// </summary>
        private static string NameOf(IEnumerator routine)
        {
            string typeName = routine.GetType().Name;
            int open = typeName.IndexOf('<');
            int close = typeName.IndexOf('>');
            if (open >= 0 && close > open)
            {
                return typeName.Substring(open + 1, close - open - 1);
            }
            return typeName;
        }
    }
}
