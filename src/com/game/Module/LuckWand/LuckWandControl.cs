using com.game.module.test;

namespace Com.Game.Module.LuckWand
{
    /// <summary>
    /// The luck-wand module. AppFacde creates it at launch; it has no requests or replies of its own yet.
    /// </summary>
    public class LuckWandControl : BaseControl<LuckWandControl>
    {
    }
}
