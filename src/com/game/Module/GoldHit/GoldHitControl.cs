using com.game.module.test;

namespace Com.Game.Module.GoldHit
{
    /// <summary>
    /// The gold-hit module. AppFacde creates it at launch; it has no requests or replies of its own yet.
    /// </summary>
    public class GoldHitControl : BaseControl<GoldHitControl>
    {
    }
}
