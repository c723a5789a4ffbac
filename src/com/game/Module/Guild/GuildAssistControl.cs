using com.game.module.test;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Guild assistance. AppFacde asks, after entering the scene, for the assist requests made
    /// since the given time (half an hour back). The request has no Module_31 builder (31_75) in
    /// src/Proto yet, so Send_31_75 sends nothing until it exists.
    /// </summary>
    public class GuildAssistControl : BaseControl<GuildAssistControl>
    {
        public void Send_31_75(uint time)
        {
        }
    }
}
