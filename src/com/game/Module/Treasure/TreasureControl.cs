using com.game.module.test;

namespace Com.Game.Module.Treasure
{
    /// <summary>
    /// The treasure module. AppFacde creates it at launch; it has no requests or replies of its own yet.
    /// </summary>
    public class TreasureControl : BaseControl<TreasureControl>
    {
    }
}
