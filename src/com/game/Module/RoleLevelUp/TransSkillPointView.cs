using com.game.module.test;

namespace com.game.module.RoleLevelUp
{
    /// <summary>
    /// 转换技能点: opened from the level-break panel's buy button, over that panel.
    /// </summary>
    public class TransSkillPointView : BaseView<TransSkillPointView>
    {
        public override string url
        {
            get { return "UI/RoleLevelUp/TransSkillPointView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }
    }
}
