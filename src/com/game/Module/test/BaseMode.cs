namespace com.game.module.test
{
    /// <summary>
    /// A module's data. Views subscribe to dataUpdated in RegisterUpdateHandler and unsubscribe in
    /// CancelUpdateHandler; the mode raises it through DataUpdate when its data changes.
    /// </summary>
    public class BaseMode<T> : Singleton<T> where T : new()
    {
        public event DataUpateHandler dataUpdated;
        public event DataUpateHandlerWithParam dataUpdatedWithParam;

        private bool showTips;

        /// <summary>
        /// InitMode runs once, when the singleton is created.
        /// </summary>
        protected BaseMode()
        {
            InitMode();
        }

        protected virtual void InitMode()
        {

        }

        /// <summary>
        /// The red-dot / tip flag that views read.
        /// </summary>
        public virtual bool ShowTips
        {
            get { return showTips; }
            set { showTips = value; }
        }

        public void AddListener(DataUpateHandler handler)
        {
            dataUpdated += handler;
        }

        /// <summary>
        /// Raises dataUpdated(this, code) on every registered handler.
        /// </summary>
        public void DataUpdate(int code)
        {
            if (dataUpdated != null)
            {
                dataUpdated(this, code);
            }
        }

        public void DataUpdateWithParam(int code, object param = null)
        {
            if (dataUpdatedWithParam != null)
            {
                dataUpdatedWithParam(this, code, param);
            }
        }
    }
}
