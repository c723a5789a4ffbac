/*
 * Holds two story-wide flags read from the node, a1 as asyn and a2 as stopMove; Run is not
 * overridden, so the step only carries data.
 */
using System;
namespace Com.Game.Module.Story
{
    /// <summary>
    /// 全局属性
    /// </summary>
    public class GlobalParamAction : BaseAction
    {
        public bool asyn;
        public bool stopMove;
        public GlobalParamAction() { }

        public override void ParseNode(XMLNode node)
        {
            asyn = Convert.ToBoolean(GetString(node.GetNode("a1>0")));
            stopMove = Convert.ToBoolean(GetString(node.GetNode("a2>0")));
        }
    }
}
