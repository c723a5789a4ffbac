/*
 * Fight stage entry that chains three checks: scene id, stage id and monster id. ParseNode runs
 * the scene and stage parsing before reading @monsterId. Equals only reaches the MonsterId
 * comparison after both inherited comparisons accept.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace Com.Game.Module.Story
{
    /**  副本章节run on client*/
    public class ScriptFightStageEntry : ScriptBaseStageEntry
    {
        /** 怪物Id*/
        public String MonsterId;

        public ScriptFightStageEntry() : base()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            ArrayList conditionArr = node.GetNodeList("condition");
            foreach (XMLNode conditionNode in conditionArr)
            {                

                String monsterId = conditionNode.GetValue("@monsterId");
                // Only conditions carrying @monsterId overwrite the field, so the last one that
                // has it wins.
                if (monsterId != null)
                {
                    MonsterId = monsterId;
                }
            }
        }

        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                ScriptFightStageEntry entry = other as ScriptFightStageEntry;
                if (entry != null)
                {
                    // Null on both sides counts as equal.
                    return MonsterId == entry.MonsterId;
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
