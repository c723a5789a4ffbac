using com.game.module.test;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 技能开启: the popup that shows a newly opened skill; the guide opens it and the task code
    /// waits while it is open.
    /// </summary>
    public class SkillOpenView : BaseView<SkillOpenView>
    {
        public enum Skill
        {
            Skill1,
        }

        public Skill skill;

        public override string url
        {
            get { return "UI/Skill/SkillOpenView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public void OpenTheView(Skill skill, bool fromGuide, bool showEffect)
        {
            this.skill = skill;
            OpenView();
        }
    }
}
