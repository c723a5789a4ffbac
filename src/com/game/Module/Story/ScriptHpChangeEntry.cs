/*
 * HP-change story entry that holds a list of conditions built by ConditionFactory from its
 * condition children. Equals checks every stored condition against the other entry. A configured
 * entry therefore equals an incoming HP event only when each condition's IsMatch accepts that
 * event.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Com.Game.Module.Story
{
    public class ScriptHpChangeEntry : ScriptBaseEntry
    {
        /// <summary>
        /// 监听对象类型
        /// </summary>
        public String RoleType;

        /// <summary>
        /// 监听对象Id
        /// </summary>
        public String Id;

        private List<BaseCondition> conditions;

        public ScriptHpChangeEntry() : base()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            // Rebuilt on each parse; types the factory does not know are dropped.
            conditions = new List<BaseCondition>();

            ArrayList conditionArr = node.GetNodeList("condition");
            foreach (XMLNode conditionNode in conditionArr)
            {
                BaseCondition condition = ConditionFactory.GetCondition(conditionNode);
                if (condition != null)
                {
                    condition.Parse(conditionNode);

                    conditions.Add(condition);
                }
            }
        }

        public override bool Equals(object other)
        {
            ScriptHpChangeEntry entry = other as ScriptHpChangeEntry;
            if (entry != null)
            {
                // With no parsed conditions, or an empty list, any ScriptHpChangeEntry is equal;
                // base fields are not compared.
                if (conditions != null)
                {
                    foreach (BaseCondition condition in conditions)
                    {
                        // Stops at the first failing condition.
                        if (!condition.IsMatch(entry))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }

            return false;
        }
    }
} 
