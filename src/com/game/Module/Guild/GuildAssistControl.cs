using com.game;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Guild assistance. AppFacde asks, after entering the scene, for the assist requests made
    /// since the given time (half an hour back), with 31_75.
    /// </summary>
    public class GuildAssistControl : BaseControl<GuildAssistControl>
    {
        public void Send_31_75(uint time)
        {
            AppNet.gameNet.send(Module_31.write_31_75(time));
        }
    }
}
