using com.game.module.test;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// The guild assistance screen (ask for or give help), opened only while the player is in a guild.
    /// </summary>
    public class GuildAssistView : BaseView<GuildAssistView>
    {
        public override string url
        {
            get { return "UI/Guild/GuildAssistView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
    }
}
