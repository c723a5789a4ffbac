/*
 * Holds the guild shop purchase records and raises update codes 68 and 69, which match the two
 * shop replies, for the views listening to it.
 */
using System.Collections.Generic;
using com.game.module.test;
using Proto;
using XLua;
namespace Com.Game.Module.Guild
{
    /// <summary>
    /// 家族商店
    /// </summary>
    public class GuildShopMode : BaseMode<GuildShopMode>
    {

        public readonly int UPDATE_GUILDSHOP = 68;
        public readonly int UPDATE_BUYITEM = 69;
        /// <summary>
        /// 已经购买
        /// </summary>
        public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
        /// <summary>
        /// 返回家族已购买物品列表
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateGuildShop(GuildShopInfoMsg_31_68 msg)
        {
            // Each record's key is a shop item id and its val the count bought; GuildShopView
            // subtracts val from the item's cap. The list is replaced by the reply's own buyList,
            // so a view holding the old reference sees the new records only after it reads list
            // again.
            list = msg.buyList;
            DataUpdate(UPDATE_GUILDSHOP);
        }
        /// <summary>
        /// 购买成功后返回
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateGuildShopBuy(GuildShopBuyItemMsg_31_69 msg)
        {
            DataUpdateWithParam(UPDATE_BUYITEM, msg);
        }
    }
}
