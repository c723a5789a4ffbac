using com.game.module.test;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// The guild skill screen.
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
    }
}
