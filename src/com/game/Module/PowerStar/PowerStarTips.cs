/*
 * Declares a BaseView for power-star tips with two entry points, one taking a star ID and one an
 * order ID. Each takes a popup rule and an optional click position that defaults to zero.
 */
using UnityEngine;

namespace com.game.module.PowerStar
{
    /// <summary>
    /// 战力之星 Tips。
    /// </summary>
    public class PowerStarTips : com.game.module.test.BaseView<PowerStarTips>
    {
        public void openViewByStarID(uint starId, Com.Game.Module.Tips.PopupRule rule, float clickX = 0f, float clickY = 0f)
        {
        }

        public void openViewByOrderID(uint orderId, Com.Game.Module.Tips.PopupRule rule, float clickX = 0f, float clickY = 0f)
        {
        }
    }
}
