using com.u3d.bases.display;
using UnityEngine;

namespace Assets.Scripts.com.u3d.bases.display.controler
{
    /// <summary>
    /// One part of a display's behaviour (skills, AI, movement, hit reactions), ticked by the
    /// display's controller manager. A disabled controller is skipped by its manager.
    /// </summary>
    public class BaseControler
    {
        protected ActionDisplay display;
        private bool isEnabled = true;

        public BaseControler(ActionDisplay display)
        {
            this.display = display;
        }

        /// <summary>
        /// The display's root transform (null once the display is gone).
        /// </summary>
        public Transform transform
        {
            get { return display != null ? display.transform : null; }
        }

        public ActionDisplay GetDisplay()
        {
            return display;
        }

        public virtual bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        /// <summary>
        /// Sets the controller up from the display's data; the manager calls it once the
        /// controllers are made.
        /// </summary>
        public virtual void InitControler()
        {
        }

        public virtual void Update(float deltaTime)
        {
        }

        /// <summary>
        /// Back to the state after InitControler (the display is reused).
        /// </summary>
        public virtual void Reset()
        {
        }

        public virtual void Clear()
        {
        }
    }
}
