/*
 * Network side of the guild shop. The Sen_ methods are the request entry points for shop info and
 * buying. The Fun_ handlers parse the 31-68 and 31-69 replies and hand them to GuildShopMode,
 * which notifies the listening views.
 */
using Proto;
using com.net.interfaces;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using XLua;
namespace Com.Game.Module.Guild
{
    /// <summary>
    /// 家族商店
    /// </summary>
    public class GuildShopControl:BaseControl<GuildShopControl>
    {
       
        protected override void NetListener()
        {
            
        }
        /// <summary>
        /// 请求家族商店信息
        /// </summary>
        public void Sen_31_68()
        {
        }
        private void Fun_31_68(INetData receiveData)
        {
            GuildShopInfoMsg_31_68 msg = new GuildShopInfoMsg_31_68();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GuildShopMode>.Instance.UpdateGuildShop(msg);
        }
        /// <summary>
        /// 购买物品
        /// </summary>
        /// <param name="id">Id.</param>
        public void Sen_31_69(uint id)
        {
        }
        private void Fun_31_69(INetData receiveData)
        {
            GuildShopBuyItemMsg_31_69 msg = new GuildShopBuyItemMsg_31_69();
            msg.read(receiveData.GetMemoryStream());
            // A nonzero code shows the error and stops, so the shop list and purchase counts are
            // left untouched.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("GuildShopView_500"), MessageManager.ShowType.NORMAL);
            // After a successful buy, the shop info is requested again and the guild base info
            // refreshed. Only then is the buy message forwarded for the single-row update.
            Sen_31_68();//重新请求
            Singleton<GuildMode>.Instance.GetGuildBaseInfo(MeVo.instance.guildId);//更新贡献值
            Singleton<GuildShopMode>.Instance.UpdateGuildShopBuy(msg);
        }
    }
}
