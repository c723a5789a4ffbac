/*
 * Condition that holds while the loaded map's resource id equals the sceneId read from the node;
 * IsMatch ignores the entry it is given.
 */
using System;
using com.game;


namespace Com.Game.Module.Story
{
    public class SceneCondition : BaseCondition
    {

        private uint sceneId;

        public SceneCondition()
            : base()
        {
            
        }

        protected override void Init()
        {
            type = SCENE;
        }

        public override void Parse(XMLNode node)
        {
            base.Parse(node);
            // An absent attribute parses as 0.
            sceneId = Convert.ToUInt32(node.GetValue("@sceneId")); // 编辑器地图
        }

        public override bool IsMatch(ScriptBaseEntry entry)
        {
            return MapParser.Instance.MapResouceId == sceneId;
        }
        
    }
}
