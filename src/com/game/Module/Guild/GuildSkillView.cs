using com.game.module.test;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// The guild skill screen: it asks for the guild's skills (31_36) as it opens.
    /// </summary>
    public class GuildSkillView : BaseView<GuildSkillView>
    {
        public override string url
        {
            get { return "UI/Guild/GuildSkillView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            Singleton<GuildMode>.Instance.RequestSkillInfo();
        }
    }
}
