using UnityEngine;

namespace Assets.Scripts.com.game.ui
{
    /// <summary>
    /// Keeps a UI item (name plate, health bar) over the scene object it follows. With a handler
    /// set, the handler places the item each frame (through gameCamera and uiCamera); otherwise
    /// the item sits at the target's position plus offset.
    /// </summary>
    public class MyUIFollowTarget : MonoBehaviour
    {
        public delegate void UpdateHandler(MyUIFollowTarget target);

        public Transform target;
        public Vector3 offset;
        public Camera gameCamera;
        public Camera uiCamera;
        public UpdateHandler handler;

        public void LateUpdate()
        {
            if (handler != null)
            {
                handler(this);
            }
            else if (target != null)
            {
                transform.position = target.position + offset;
            }
        }
    }
}
