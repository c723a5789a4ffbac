/*
 * Keeps the gratis gift list and the flags its view and tips read. UpdateLimitShop replaces the
 * list from each 29_141 reply and sets ShowTips when the shop is open and any gift is marked paid.
 * UpdateLimitShopBuy patches the matching gift from a 29_142 reply, recomputes ShowTips and raises
 * its own event. The helper queries scan the current list for gifts with purchases left.
 */
using UnityEngine;
using com.game;
using com.game.module.test;
using Proto;
using PCustomDataType;
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game.utils;
using Com.Game.Module;
using com.game.Public.Message;
using XLua;
namespace Com.Game.Module.GratiaGiftShop
{
    public class GratiaGiftShopMode : BaseMode<GratiaGiftShopMode>
    {
        public readonly int UPDATE_GRATIAGIFTSHOP = 141;
        public readonly int UPDATE_GRATIAGIFTBUY = 142;
		/// <summary>
		/// Unlike the discount shop, this stores the first gift's endTime as received, with no
		/// local clock added.
		/// </summary>
		private float time;
		public bool fristShow=false;
        public float Time
        {
            get
            {
                return time;
            }
        }

        public List<POpenServerGift> list = new List<POpenServerGift>();

        public bool IsBuyOver
        {
            // True for a null or empty list, or when every gift has remainTimes of 0 or less.
            get
            {
                if(list!= null)
                {
                    foreach (var item in list)
                    {
                        if(item.remainTimes > 0)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        public override void Clear()
        {
            // Both first-time flags go back to false, so they take effect again after the mode is
            // cleared.
            fristClick = false;
            fristShow = false;
            base.Clear();
        }

        /* 限时商店是否开启*/
        private bool isopen;
        public bool IsOpen
        {
            get
            {
				return (isopen && OpenLevelLimitManager.CheckOpenState((int)(OpenLevleFuncId.GratisGift)));
            }
        }

        public bool canShow = false;
        public bool fristClick = false;

        public GiftOpenServerGiftBuyMsg_29_142 CurBuyItemInfo;

        public void TryOpenGratiaGiftShopView()
        {
        }

        public void UpdateLimitShop(GiftOpenServerGiftInfoMsg_29_141 msg)
        {
            // The view is closed only when the list is empty. A non-empty list is stored even
            // while the level gate is closed, because this checks the raw flag and not IsOpen.
            isopen = !(msg.giftList.Count == 0);
            
            if (isopen)
            {
                time = msg.giftList[0].endTime;

                list = msg.giftList;

                // ShowTips also needs the level gate through IsOpen, so it stays false while the
                // gate is closed.
                ShowTips = (IsOpen && (list.Find(o => o.isPayed == 1) != null));
            }
            else
            {
                Singleton<GratiaGiftShopView>.Instance.CloseView();
            }
            this.DataUpdate(UPDATE_GRATIAGIFTSHOP);
        }

        public bool CanShowBuyGiftTips()
        {
            // Tips appear only while MapParser.Instance.Is4_1 holds, before the first click, with
            // the shop open and at least one gift left to buy.
            if (MapParser.Instance.Is4_1 && !fristClick&&IsOpen)
            {
                foreach (var item in list)
                {
                    if (item.remainTimes > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first index with purchases left, or 0 when there is none, so a result of 0
        /// alone does not mean a gift is available.
        /// </summary>
        public int GetCanBuyGiftIndex()
        {
            if (list != null)
            {
                for (int i =0; i< list.Count;i++)
                {
                    if (list[i].remainTimes > 0)
                    {
                        return i;
                    }
                }
            }
            return 0;
        }

        public void UpdateLimitShopBuy(GiftOpenServerGiftBuyMsg_29_142 msg)
        {
            foreach (var item in list)
            {
                // Gifts match on both id and type. Only the first match is updated, and clearing
                // its paid mark can turn ShowTips off.
                if (item.id == msg.id && item.type == msg.type)
                {
                    item.remainTimes = msg.remainTimes;
                    item.isPayed = 0;
                    break;
                }
            }
            ShowTips = (IsOpen && (list.Find(o => o.isPayed == 1) != null));
            // Keeps the last successful purchase for listeners of UPDATE_GRATIAGIFTBUY to read.
            CurBuyItemInfo = msg;
            this.DataUpdate(UPDATE_GRATIAGIFTBUY);
        }
    }
}
