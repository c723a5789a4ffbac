/*
 * Zooms the map camera over a duration, or returns it to normal zoom when the value is -1. It
 * finishes once the duration has passed.
 */
using com.game.module.map;
using com.game.module.test;

namespace Com.Game.Module.Story
{

    public class CameraZoomAction : BaseAction
    {
        private float value;
        private float duration;
        public CameraZoomAction()
        {
        }

        public override bool CanInterrupt
        {

            get
            {
                return block || finished;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            value = System.Convert.ToSingle(GetString(node.GetNode("a1>0")));
            duration = System.Convert.ToSingle(this.GetString(node.GetNode("a2>0")));
            // Positive values are inverted, so 2 becomes 0.5 and 0.5 becomes 2; zero and negative
            // values pass through unchanged.
            if (value > 0)
            {
                value = 1 / value;
            }
        }

        public override void Run()
        {
            // -1 is still -1 here because only positive values are inverted, so it selects the
            // normal zoom.
            if (value == -1)
            {
                Singleton<MapControl>.Instance.MyCamera.ZoomNormalCamera(this.duration);
            }
            else
            {
                Singleton<MapControl>.Instance.MyCamera.ZoomCamera(value, this.duration);
            }
            vp_Timer.In(this.duration, Finish, 1);
        }
    }
}
