using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// Moves the camera it sits on during a story: after FollowTarget while one is set, else to
    /// TargetPos, Speed units a second (keeping its own z).
    /// </summary>
    public class StoryCameraMove : MonoBehaviour
    {
        public GameObject FollowTarget;
        public Vector3 TargetPos;
        public float Speed = 4f;

        private void LateUpdate()
        {
            Vector3 target = FollowTarget != null ? FollowTarget.transform.position : TargetPos;
            target.z = transform.position.z;
            transform.position = Vector3.MoveTowards(transform.position, target, Speed * Time.deltaTime);
        }
    }
}
