using com.game.module.test;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// The arena module's control. AppFacde creates it at launch; ArenaMode sends the arena requests.
    /// </summary>
    public class ArenaControl : BaseControl<ArenaControl>
    {
    }
}
