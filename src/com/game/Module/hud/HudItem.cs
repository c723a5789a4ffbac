using UnityEngine;

namespace com.game.module.hud
{
    /// <summary>
    /// Keeps a hud item over the node it follows.
    /// </summary>
    public class HudItem : MonoBehaviour
    {
        public Transform target;
        public Vector3 offset;
        public int depth;

        private void LateUpdate()
        {
            if (target != null)
            {
                transform.position = target.position + offset;
            }
        }
    }
}
