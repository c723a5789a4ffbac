/*
 * Adds a stage id to the scene entry. ParseNode runs the scene parsing first, then reads @stageId
 * from the same condition children, and Equals requires the scene match before comparing StageId.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace Com.Game.Module.Story
{
    public class ScriptBaseStageEntry : ScriptBaseSceneEntry
    {
        /** 小节id*/
	    public String StageId;

        public ScriptBaseStageEntry() : base()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            ArrayList conditionArr = node.GetNodeList("condition");
            foreach (XMLNode conditionNode in conditionArr)
            {
                String stageId = conditionNode.GetValue("@stageId");
                // As with sceneId, only conditions carrying @stageId overwrite it, so the last
                // such condition wins.
                if (stageId != null)
                {
                    StageId = stageId;
                }

            }
        }

        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                // Reached only after ScriptBaseSceneEntry.Equals has accepted, so both SceneId and
                // StageId must agree.
                ScriptBaseStageEntry entry = other as ScriptBaseStageEntry;
                if (entry != null)
                {
                    return StageId == entry.StageId;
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
