using com.game.consts;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// Showing off equipment in chat. Kept apart because it needs the goods tables and my role.
    /// </summary>
    public partial class ChatControl
    {
        /// <summary>
        /// Shows one of my equipment items in a channel as a link others can open.
        /// </summary>
        public void ReqShowEquip(uint goodsId, ChatType type)
        {
            PGoods goods = GoodsConst.GetEquipPGoodsInfoById(goodsId);
            if (goods == null)
            {
                return;
            }
            string content = GoodsConst.GetEquipLinkName(goods.goodsId, MeVo.instance.Id, goodsId);
            Singleton<ChatMode>.Instance.SendPublicMsg((byte)type, content);
        }
    }
}
