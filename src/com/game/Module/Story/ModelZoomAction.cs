/*
 * Reads a value, a duration and an id from the node. Run takes no action, so nothing sets finished
 * and CanInterrupt passes only through block.
 */
namespace Com.Game.Module.Story
{
    using com.u3d.bases.display.character;
    using UnityEngine;

    public class ModelZoomAction : BaseAction
    {
        private float value;
        private float duration;
        private string id;
        private GameObject role; 
        public ModelZoomAction()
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
            value = System.Convert.ToSingle(this.GetString(node.GetNode("value>0")));
            duration = System.Convert.ToSingle(this.GetString(node.GetNode("duration>0")));
            id = this.GetString(node.GetNode("id>0"));
        }

        public override void Run()
        {
        }
    }
}
