namespace com.game.module.test
{
    /// <summary>
    /// One lazily created instance of T for the whole process. Views, modes and controls all reach
    /// their instance through Singleton&lt;X&gt;.Instance.
    /// </summary>
    public class Singleton<T> where T : new()
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The same instance as Instance.
        /// </summary>
        public static T instance
        {
            get { return Instance; }
        }

        /// <summary>
        /// Resets session state (logout, reconnect). Subclasses override it and call base.Clear().
        /// </summary>
        public virtual void Clear()
        {

        }
    }
}
