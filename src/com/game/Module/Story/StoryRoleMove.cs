/*
 * Unity component that walks a game object to TargetPos at MoveSpeed units per second. Start
 * caches the transform and a child Animation, plays "run" and faces the target. Update steps
 * toward the target each frame and switches to "idel" on arrival, until Stop freezes it.
 */
using UnityEngine;
using com.u3d.bases.display.character;
using com.game.module.test;

namespace Com.Game.Module.Story
{
    public class StoryRoleMove : MonoBehaviour
    {        
        public Vector3 TargetPos;
        public float MoveSpeed = 4f;
        private Animation animator;
        private Transform selfTransform;
        private bool stopped;

        void Start()
        {
            selfTransform = gameObject.transform;
            animator = gameObject.GetComponentInChildren<Animation>();

            if (null != animator)
            {
                animator.Play("run");
            }
            // Faces the target only once, so TargetPos should be set before Start; later changes
            // move the object without turning it.
            transform.LookAt(TargetPos);

            // Speed is corrected only here; values set after Start are used as they are.
            if (MoveSpeed <= 0)
            {
                MoveSpeed = 4f;
            }
        }      

        // Update is called once per frame
        void Update()
        {
            if (!stopped)
            {
                if (selfTransform.position == TargetPos)
                {
                    if (null != animator)
                    {
                        animator.Play("idel");
                    }                    
                    return;
                }
            
                if (null != animator)
                {
                    animator.Play("run");
                }

                // Step per frame is deltaTime * MoveSpeed; at speed 4 and 0.02 s per frame
                // that is 0.08 units.
                selfTransform.position = Vector3.MoveTowards(selfTransform.position, TargetPos, Time.deltaTime * MoveSpeed);
            }
        }

        public void Stop()
        {
            // Once set, Update neither moves the object nor plays clips.
            stopped = true;
            if (null != animator)
            {
                animator.Play("idel");
            }
        }
    }
}
