/*
 * UpdateGoodsDetail passes the UPDATE_GOODS_DETAIL code, 1000, to the inherited DataUpdate.
 */
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    class GoodsDetailMode : BaseMode<GoodsDetailMode>
    {
        public readonly int UPDATE_GOODS_DETAIL = 1000;
        public void UpdateGoodsDetail()
        {
            DataUpdate(UPDATE_GOODS_DETAIL);
        }
    }
}
