/*
 * Query entry that reads scriptId and mapId from the node's own attributes; Equals compares only
 * scriptId after the base comparison accepts.
 */
using System;

namespace Com.Game.Module.Story
{
    public class ScriptQueryEntry : ScriptBaseEntry
    {
        public ScriptQueryEntry()
            : base()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            // An absent attribute converts to 0.
            scriptId = Convert.ToInt32(node.GetValue("@scriptId"));
            // mapId is parsed but is not part of Equals.
            mapId = Convert.ToUInt32(node.GetValue("@mapId"));
        }

        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                ScriptQueryEntry entry = other as ScriptQueryEntry;
                if (entry != null)
                {
                    return scriptId == entry.scriptId;
                }

                return false;
            }
            else
            {
                return false;
            }
        }


    }
}
