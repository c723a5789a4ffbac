/*
 * Story entry keyed by a task id, which is read from the @value attribute of its condition
 * children and compared in Equals after the base comparison accepts.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Com.Game.Module.Story
{
    public class ScriptBaseTaskEntry : ScriptBaseEntry
    {
        /** 任务id*/
	    public String TaskId;

        public ScriptBaseTaskEntry() : base()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            ArrayList conditionArr = node.GetNodeList("condition");
            foreach (XMLNode conditionNode in conditionArr)
            {
                // Assigned for every condition, even when the attribute is absent, so the last
                // condition decides; with no conditions TaskId stays null.
                TaskId = conditionNode.GetValue("@value");
            }
        }

        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                ScriptBaseTaskEntry entry = other as ScriptBaseTaskEntry;
                if (entry != null)
                {
                    return TaskId == entry.TaskId;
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
