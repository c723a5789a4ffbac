/*
 * Holds the state of the limited-time discount shop and decides when its view pops up on its own.
 * UpdateLimitShop takes each 5_40 listing and stores the first entry's deadline and items. It
 * keeps per-player PlayerPrefs keys so the view pops up once per shop period, then raises
 * UPDATE_LIMITSHOP for listeners. UpdateLimitShopBuy asks for the listing again after a purchase.
 */
using UnityEngine;
using com.game;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.module.Mall;
using com.game.module.Experience;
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

namespace Com.Game.Module.GoodsLimitsShop
{
    public class GoodsLimitsShopMode : BaseMode<GoodsLimitsShopMode>
    {
        public readonly int UPDATE_LIMITSHOP = 40;
        public readonly int UPDATE_LIMITSHOPBUY = 41;
        /// <summary>
        /// This is a deadline on the realtimeSinceStartup clock, not a server timestamp; the view
        /// subtracts the current realtime from it to show the countdown.
        /// </summary>
        private float time;
        public float Time
        {
            get
            {
                return time;
            }
        }

        public List<PLimitShopItem> list = new List<PLimitShopItem>();

        /* 限时商店是否开启*/
        private bool isopen;
        /// <summary>
        /// True only when the last listing was non-empty and the DiscountRushGift level gate is
        /// open.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return isopen && OpenLevelLimitManager.CheckOpenState((int)(OpenLevleFuncId.DiscountRushGift));
            }
        }

        public bool canShow;

        /// <summary>
        /// Returns false only for map type 2 with subtype 1 to 4, or type 3 with subtype 6; every
        /// other map allows the automatic popup.
        /// </summary>
        public bool MapType()
        {
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(MeVo.instance.mapId);
            if(vo.type == 2)
            {
                if (vo.subtype ==1 || vo.subtype == 2 || vo.subtype == 3 || vo.subtype == 4)
                {
                    return false;
                }
            }
            if (vo.type == 3)
            {
                if (vo.subtype == 6)
                {
                    return false;
                }
            }
            return true;
        }

        public void UpdateLimitShop(GoodsLimitShopMsg_5_40 msg)
        {
            isopen = !(msg.list.Count == 0);
            if (IsOpen)
            {
                // The remaining seconds become a local deadline: 300 received at realtime 50 gives
                // 350.
                time = msg.list[0].time + UnityEngine.Time.realtimeSinceStartup;
                list = msg.list[0].list;


                // Every key is prefixed with the player Id, so each character on the device keeps
                // its own record. ShowLimitShopTime stores the server time when the shop was first
                // seen, and firstLimitShopTime stores the period length from that first listing.
                if (PlayerPrefs.GetInt(MeVo.instance.Id + "ShowLimitShopTime", 0) == 0)
                {
                    PlayerPrefs.SetInt(MeVo.instance.Id + "ShowLimitShopTime", ServerTime.Instance.Timestamp);
                    PlayerPrefs.Save();
                }
                if (PlayerPrefs.GetInt(MeVo.instance.Id + "firstLimitShopTime", 0) == 0)
                {
                    PlayerPrefs.SetInt(MeVo.instance.Id + "firstLimitShopTime", (int)msg.list[0].time);
                    PlayerPrefs.Save();
                }
                // Once the stored period has passed, all three keys reset. For a shop first seen
                // at 1000 with period 600, a listing at 1600 gives 600 >= 600, so firstLimitShop
                // returns to 0 and the check below sets canShow again.
                if ((ServerTime.Instance.Timestamp - PlayerPrefs.GetInt(MeVo.instance.Id + "ShowLimitShopTime")) >= PlayerPrefs.GetInt(MeVo.instance.Id + "firstLimitShopTime"))
                {
                    PlayerPrefs.SetInt(MeVo.instance.Id + "ShowLimitShopTime", 0);
                    PlayerPrefs.SetInt(MeVo.instance.Id + "firstLimitShopTime", 0);
                    PlayerPrefs.SetInt(MeVo.instance.Id + "firstLimitShop", 0);
                    PlayerPrefs.Save();
                }
                if (PlayerPrefs.GetInt(MeVo.instance.Id + "firstLimitShop", 0) == 0)
                {
                    PlayerPrefs.SetInt(MeVo.instance.Id + "firstLimitShop", 1);
                    canShow = true;
                    PlayerPrefs.Save();
                }
                ShowGoodsLimitsShop();

            }
            else
            {
                // The default of 1 means a missing key is also written as 0, so the popup is
                // allowed again the next time the shop opens.
                if (PlayerPrefs.GetInt(MeVo.instance.Id + "firstLimitShop", 1) == 1)
                {
                    PlayerPrefs.SetInt(MeVo.instance.Id + "firstLimitShop", 0);
                    PlayerPrefs.Save();
                }
                Singleton<GoodsLimitsShopView>.Instance.CloseView();
            }
            // This is raised in both branches, so listeners redraw after every listing, including
            // an empty one.
            this.DataUpdate(UPDATE_LIMITSHOP);
        }

        public void UpdateLimitShopBuy(GoodsLimitShopBuyMsg_5_41 msg)
        {
            // The buy reply itself is not read; the fresh 5_40 listing brings the updated counts.
            Singleton<GoodsLimitsShopControl>.Instance.Sen_5_40();
            this.DataUpdate(UPDATE_LIMITSHOPBUY);
        }

        private void ShowGoodsLimitsShop()
        {
            // canShow is cleared only when the view actually opens. A popup blocked by any of
            // these checks stays pending for a later listing.
            if (canShow
                && MapType()
                && MeVo.instance.mapId == 10000
                && !Singleton<MallMode>.Instance.IsPay
                && !Singleton<ExperienceMode>.Instance.isOpenLogview)
            {
                if (MapParser.Instance.isHalf_Safe(AppMap.Instance.me.gameObject.transform.position.x, AppMap.Instance.me.gameObject.transform.position.z))
                {
                    Singleton<GoodsLimitsShopView>.Instance.OpenView();
                    canShow = false;
                }
                
            }
        }

    }
}
