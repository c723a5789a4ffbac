/*
 * Describes a story trigger for the hero reaching an area. It adds an area id, read from the
 * node's condition children, to the scene matching done by ScriptBaseSceneEntry. Two entries are
 * equal only when the base comparison holds and their area ids match.
 */
using System;
using System.Collections;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// Trigger of the hero reaching an area of a scene: matched by scene plus area id.
    /// </summary>
    public class ScriptHeroArriveAreaEntry : ScriptBaseSceneEntry
    {
        /// <summary>
        /// 区域id
        /// </summary>
        public String AreaId;

        public ScriptHeroArriveAreaEntry() : base()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            // Every condition child is scanned, and the last one with an @areaId wins. If none has
            // one, AreaId keeps its old value, which is null on a fresh entry.
            ArrayList conditionArr = node.GetNodeList("condition");
            foreach (XMLNode conditionNode in conditionArr)
            {
                String areaId = conditionNode.GetValue("@areaId");
                if (areaId != null)
                {
                    AreaId = areaId;
                }
            }
        }

        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                ScriptHeroArriveAreaEntry entry = other as ScriptHeroArriveAreaEntry;
                // The other object must also be this type. A base-equal entry of another type
                // compares unequal.
                return entry != null && AreaId == entry.AreaId;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // The hash uses only the base fields. Equal entries still hash alike, and entries that
            // differ only by area share a hash but compare unequal.
            return base.GetHashCode();
        }
    }
}
