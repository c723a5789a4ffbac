using com.game.module.test;

namespace Com.Game.Module.BOSS
{
    /// <summary>
    /// The void lord boss module's control. AppFacde creates it at launch; VoidLordMode holds the boss info.
    /// </summary>
    public class VoidLordControl : BaseControl<VoidLordControl>
    {
    }
}
