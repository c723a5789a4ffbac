/*
 * Base for story trigger conditions: ConditionFactory builds a subclass from a node's type, Init
 * sets that type during construction, and Parse then IsMatch test it.
 */
using System;

namespace Com.Game.Module.Story
{
    public class BaseCondition
    {

        public const String SCENE = "scene";

        /// <summary>
        /// 模型属性改变
        /// </summary>
        public const String HP_CHANGE = "hp_change";

        protected String type;

        public BaseCondition()
        {
            Init();
        }

        protected virtual void Init()
        {
        }

        public virtual void Parse(XMLNode node)
        {

        }

        public virtual bool IsMatch(ScriptBaseEntry entry)
        {
            // A bare BaseCondition never matches.
            return false;
        }
    }
}
