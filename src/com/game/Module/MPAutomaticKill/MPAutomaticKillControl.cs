using com.game.module.test;

namespace Com.Game.Module.MPAutomaticKill
{
    /// <summary>
    /// The automatic-kill module. AppFacde creates it after entering the scene; it has no requests or replies of its own yet.
    /// </summary>
    public class MPAutomaticKillControl : BaseControl<MPAutomaticKillControl>
    {
    }
}
