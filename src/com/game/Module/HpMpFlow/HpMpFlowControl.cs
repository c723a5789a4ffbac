using com.game.module.test;

namespace com.game.module.HpMpFlow
{
    /// <summary>
    /// The HP / MP refill pool module. AppFacde creates it at launch; HpMpFlowMode holds the pools.
    /// </summary>
    public class HpMpFlowControl : BaseControl<HpMpFlowControl>
    {
    }
}
