using com.game;
using UnityEngine;

namespace com.u3d.bases.display
{
    /// <summary>
    /// On the body of a dropped good. When the good is picked up, FlyToTarget sends it to the
    /// display that took it (found by its map key): it flies there over FlyTime seconds,
    /// following the target if it moves, then leaves the map. A target no longer on the map
    /// ends the flight where it is.
    /// </summary>
    public class DropGoodsController : MonoBehaviour
    {
        private const float FlyTime = 0.5f;

        private BaseDisplay me;
        private BaseDisplay target;
        private Vector3 startPos;
        private float flyStart = -1f;

        public void SetMe(BaseDisplay display)
        {
            me = display;
        }

        public void FlyToTarget(string targetKey)
        {
            target = AppMap.Instance.GetDisplay(targetKey);
            startPos = transform.position;
            flyStart = Time.time;
        }

        void Update()
        {
            if (flyStart < 0f)
            {
                return;
            }
            float t = (Time.time - flyStart) / FlyTime;
            if (target != null && target.gameObject != null && t < 1f)
            {
                transform.position = Vector3.Lerp(startPos, target.transform.position, t);
                return;
            }
            flyStart = -1f;
            if (me != null)
            {
                AppMap.Instance.remove(me);
                me.Dispose();
            }
        }
    }
}
