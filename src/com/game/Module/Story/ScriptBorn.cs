/*
 * Scene entry for a monster spawn, matched by scene and monster id.
 */
using System;
using System.Collections;


namespace Com.Game.Module.Story
{
    public class ScriptBorn : ScriptBaseSceneEntry
    {
        /// <summary>
        /// 怪物id
        /// </summary>
        public String monsterId;
        public ScriptBorn() : base()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            ArrayList conditionArr = node.GetNodeList("condition");
            foreach (XMLNode conditionNode in conditionArr)
            {
                monsterId = conditionNode.GetValue("@monsterId");
                
                // Only the first condition supplies monsterId; later ones are ignored.
                break;
            }
        }

        public override bool Equals(object other)
        {
            // The base check already compares SceneId; the type test guards the cast, so any other
            // entry type is unequal.
            if (base.Equals(other) && other is ScriptBorn)
            {
                return monsterId == (other as ScriptBorn).monsterId;
            }
            return false;
        }
    }
}
