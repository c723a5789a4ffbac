/*
 * Story entry tied to a scene. ParseNode lets the base parse the node, then takes SceneId from its
 * condition children, and Equals adds a SceneId check after the base comparison accepts.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace Com.Game.Module.Story
{
    public class ScriptBaseSceneEntry : ScriptBaseEntry
    {      
        public String SceneId;

        public ScriptBaseSceneEntry() : base() 
        {
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            ArrayList conditionArr = node.GetNodeList("condition");
            foreach (XMLNode conditionNode in conditionArr)
            {
                String sceneId = conditionNode.GetValue("@sceneId");
                // Conditions without the attribute are skipped, so the last one that has it wins.
                if (sceneId != null)
                {
                    SceneId = sceneId;
                }
            }
        }

        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                ScriptBaseSceneEntry entry = other as ScriptBaseSceneEntry;
                if (entry != null)
                {
                    // Two null SceneIds compare equal.
                    return SceneId == entry.SceneId;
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
