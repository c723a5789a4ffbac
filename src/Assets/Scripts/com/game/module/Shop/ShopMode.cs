/*
 * Holds the latest shop goods list from the server and announces changes through DataUpdate.
 * UPDATE_INFOS follows a full list, and UPDATE_BUY follows a purchase, with ShopBuyIndex pointing
 * at the bought row. It can also start a purchase itself, capped by what the player can afford.
 */
using com.game.module.test;
using Proto;
using com.game.manager;
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.vo;
using com.game.consts;
using System;
using Assets.Scripts.com.game.module.SilkRoad;

namespace Assets.Scripts.com.game.module.Shop
{
    class ShopMode : BaseMode<ShopMode>
    {
        public enum Type : byte
        {
            Normal = 0x01//普通商店
        }

        public const int UPDATE_INFOS = 1;
        public const int UPDATE_BUY = 2;

        private List<PCustomDataType.PNpcShopGoods> infos;
        public List<PCustomDataType.PNpcShopGoods> Infos
        {
            get { return infos; }
        }
        /// <summary>
        /// Index in Infos of the last bought entry. UpdateShopBuy leaves it unchanged when no entry
        /// has the bought id.
        /// </summary>
        public int ShopBuyIndex;
        internal void UpdateShopInfo(List<PCustomDataType.PNpcShopGoods> list)
        {
            infos = list;
            this.DataUpdate(UPDATE_INFOS);
        }

        internal void UpdateShopBuy(ushort id)
        {
            
            for (int i = 0; i < infos.Count; i++)
            {
                if (infos[i].id == id)
                {

                    ShopBuyIndex = i;
                    break;
                }
            }
            this.DataUpdate(UPDATE_BUY);
        }

        /// <summary>
        /// Buys the first entry whose goodsId matches, lowering num to as many as the balance in
        /// that entry's currency covers. For example, with price 50, num 10 and balance 320, the
        /// cost of 500 exceeds 320, so num becomes 6. Nothing is sent when the list is absent or
        /// num ends at 0.
        /// </summary>
        public void AutoBuyByID(uint id, ushort num)
        {
            if (infos == null)
                return;
            foreach (var item in infos)
            {
                if (item.goodsId == id)
                {
                    if (item.price * num > MeVo.instance.GetMoneyByType((StoreShopConst.MoneyType)item.priceType))
                    {
                        num = (ushort)(MeVo.instance.GetMoneyByType((StoreShopConst.MoneyType)item.priceType) / item.price);
                    }
                  
                    if(num > 0)
                    Singleton<ShopControl>.Instance.Buy(item.id, item.goodsId, num);
                    break;
                }
            }
        }
    }
}
