/*
 * Shows a quick-buy prompt for one goods item at a time and steps through a queue of further items
 * before closing. OpenView(goodsid) stores the ID, loads its SysItemVo and opens the view, and
 * HandleAfterOpenView draws the name, icon and description. Update compares Time.time against
 * closeTime on every frame, and when the time has passed it calls OnCloseClick. OnCloseClick
 * closes the view if goodsIsList is empty, or else shows the next queued ID. The buy button opens
 * the mall page for the current item and then advances in the same way.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.Mall;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.OffHook;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Tips
{
    /// <summary>
    /// 快速购买物品提示使用
    /// </summary>
    public class QuickBuyItemView : BaseView<QuickBuyItemView>
    {
        //物品
        private ItemContainer ic;
        //购买按钮
        private Button btnUse;
        //物品名称
        private UILabel txtGoodsName;
        //物品描述
        private UILabel txtGoodsDesc;
        //当前展示物品ID
        private uint cureentGoodsId;

        //计时器
        private float closeTime;

        /// <summary>
        /// Pending goods IDs. Items are always taken from index 0, so the first one added is shown
        /// next, and HandleBeforeCloseView empties the list.
        /// </summary>
        public List<uint> goodsIsList = new List<uint>();

        private bool CanMerge = false;

        //是否是怪物掉落的材料
        private bool isMonster = false;

        private SysItemVo sysItemVo;

        public override string url
        {
            get
            {
                return "UI/Tips/QuickBuyItemView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            ic = NGUITools.AddMissingComponent<ItemContainer>(FindChild("anchor/item")).initContainer();
            btnUse = FindInChild<Button>("anchor/btn_use");
            txtGoodsName = FindInChild<UILabel>("anchor/name");
            txtGoodsDesc = FindInChild<UILabel>("anchor/desc");
            // The 10-second deadline is set in Init, not when an item is shown, so the first
            // timeout comes 10 seconds after Init no matter when items were queued.
            closeTime = Time.time + 10f;

            btnUse.onClick = OnGoodsClick;
        }

        protected override void HandleBeforeCloseView()
        {
            goodsIsList.Clear();
        }


        protected override void HandleAfterOpenView()
        {
            UpdateItemInfo();
        }

        public override void Update()
        {
            if (Time.time > closeTime)
            {
                OnCloseClick(null);
                // The deadline moves forward by 10 seconds instead of being reset from now. If
                // Init ran at t=5, the steps fire at 15, 25, 35 and so on.
                closeTime += 10f;
            }
        }

        public void OpenView(uint goodsid)
        {
            cureentGoodsId = goodsid;
            sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoodsId);
            OpenView();
        }

        private void OnCloseClick(GameObject o)
        {
            // This is the shared way to advance: it runs on timeout, from the buy button and
            // nowhere else in this view.
            if (goodsIsList.Count == 0)
            {
                CloseView();
            }
            else
            {
                // The front ID is read and its SysItemVo loaded before the entry is removed.
                // UpdateItemInfo then draws it without reopening the view.
                cureentGoodsId = goodsIsList[0];
                sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoodsId);
                goodsIsList.RemoveAt(0);
                UpdateItemInfo();
            }
        }

        /// <summary>
        /// Needs sysItemVo to already match cureentGoodsId. OpenView and OnCloseClick set both
        /// fields before calling here.
        /// </summary>
        private void UpdateItemInfo()
        {
            txtGoodsName.text = sysItemVo.name;
            ic.setGoods(cureentGoodsId, 0, true);
            ic.updateGoodsSprite();
            UpdateItemDesc();
        }

        private void UpdateItemDesc()
        {
            // Only goods ID 100242 gets a description: the remaining time from OffHookMode's
            // info.remainTime, formatted by TimeUtil.GetTimeHhmm2. Every other item gets an empty
            // string.
            if (cureentGoodsId == 100242)
            {
                txtGoodsDesc.text = string.Format("剩余：{0}", TimeUtil.GetTimeHhmm2(Singleton<OffHookMode>.Instance.info.remainTime));
            }
            else
            {
                txtGoodsDesc.text = String.Empty;
            }
        }

        private void OnGoodsClick(GameObject go)
        {
            Singleton<MallShopView>.Instance.OpenViewByItemGoodsId(cureentGoodsId);
            // Opening the mall does not close this prompt by itself. This call then closes it or
            // moves on to the next queued item.
            OnCloseClick(null);
        }


    }
}
