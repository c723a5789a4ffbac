/*
 * Shakes the camera for a parsed duration and marks itself finished once that time has passed, so
 * CanInterrupt holds the story until then unless block is set.
 */
using com.game;
using com.game.module.test;
using UnityEngine;
namespace Com.Game.Module.Story
{

    public class CameraShockAction : BaseAction
    {
        private int shockType;
        private float duration;

        public CameraShockAction()
        {
        }

        public override bool CanInterrupt
        {

            get
            {
                return finished || block;
            }
        }


        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            this.shockType = System.Convert.ToInt32(GetString(node.GetNode("a1>0")));
            this.duration = System.Convert.ToSingle(GetString(node.GetNode("a3>0")));
        }

        public override void Run()
        {
            // Only the duration from a3 reaches Shake; the other arguments are fixed.
            MyCamera.Instance.Shake(0, this.duration, 0.3f, null, 700);
            // The finish timer has the same length as the shake.
            vp_Timer.In(this.duration, Finish, 1);
        }
    }
}
