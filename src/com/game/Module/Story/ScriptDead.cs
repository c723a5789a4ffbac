/*
 * Scene entry raised on monster death. ParseNode takes monsterId from the first condition only,
 * and Equals requires the scene match and then the same monsterId.
 */
using System;
using System.Collections;


namespace Com.Game.Module.Story
{
    /// <summary>
    /// 怪物死亡时触发
    /// </summary>
    public class ScriptDead : ScriptBaseSceneEntry
    {
        /// <summary>
        /// 怪物id
        /// </summary>
        public String monsterId;

        public ScriptDead() : base()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            ArrayList conditionArr = node.GetNodeList("condition");
            foreach (XMLNode conditionNode in conditionArr)
            {
                monsterId = conditionNode.GetValue("@monsterId");

                // Stops after the first condition, so its monsterId wins even when null.
                break;
            }
        }

        public override bool Equals(object other)
        {
            // Any entry that is not a ScriptDead is unequal.
            if (base.Equals(other) && other is ScriptDead)
            {
                return monsterId == (other as ScriptDead).monsterId;
            }
            return false;
        }
    }
}
