/*
 * Removes the talk UI that ShowUIAction stored under the parsed id; a null id makes ClearUI remove
 * every stored one.
 */
namespace Com.Game.Module.Story
{
    using com.game.module.test;

    public class HideUIAction : BaseAction
    {
        string createId;

        public HideUIAction()
        {

        }

        public override void ParseNode(XMLNode node)
        {
            // base.ParseNode is not called, so block stays false.
            this.createId = this.GetString(node.GetNode("a1>0"));
        }

        public override void Run()
        {
            base.Run();
            ShowUIAction.ClearUI(createId);
        }
    }
}
