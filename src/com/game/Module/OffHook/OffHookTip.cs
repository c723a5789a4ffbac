/*
 * Shows a top-layer popup listing the pending hang-up rewards held in OffHookMode.info, with level
 * and experience before and after. Both buttons send OffHookControl.RequestGetGoods, open
 * WaitingView and close the popup, and the "btn_go" button also opens the settings view
 * afterwards. A dataUpdated event with code 2 closes both WaitingView and the popup. Just before
 * the popup closes, a low remaining time prompts the player to use item 100242, or to buy it when
 * the bag has none.
 */
using System;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.Waiting;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.data;
using com.game.utils;
using Proto;
using Random = UnityEngine.Random;
using PCustomDataType;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Tips;


namespace Com.Game.Module.OffHook
{
    public class OffHookTip : BaseView<OffHookTip>
    {
        private UIToggle isremind; 
        /// <summary>
        /// Snapshot of OffHookMode.info, reloaded by UpdateInfo and by the "btn_get" click, and
        /// read again in HandleBeforeCloseView.
        /// </summary>
        private RoleOffHookInfoMsg_3_57 info;

        public override string url { get { return "UI/OffHook/OffHookTip.assetbundle"; } }
        public override bool IsCloseCantrol { get { return false; } }
        public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }
        public override bool IsShowMoney { get { return true; } }
        public override ViewType viewType { get { return ViewType.CityView; } }
        public override bool isDestroy { get { return true; } }
        protected override void Init()
        {
            isremind = FindInChild<UIToggle>("container/isshow");
            isremind.value = false;

            // CloseView runs before SystemSettingNewView opens, so the popup is gone before the
            // settings view is shown.
            FindInChild<Button>("container/btn_go").onClick = (o) =>
            {
                Singleton<OffHookControl>.Instance.RequestGetGoods();
                Singleton<WaitingView>.Instance.OpenView();
                CloseView();
                Singleton<SystemSettingNewView>.Instance.OpenView();
            };
            FindInChild<Button>("container/btn_get").onClick = o =>
            {
                // Info is reloaded at click time, so a reward list that has emptied since the
                // popup opened only closes the popup and sends no request.
                info = Singleton<OffHookMode>.Instance.info;
                if (info == null || info.goods.Count <= 0)
                {
                    CloseView();
                    return;
                }
                Singleton<OffHookControl>.Instance.RequestGetGoods();
                Singleton<WaitingView>.Instance.OpenView();
                CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateInfo();
           
            // NGUITools.SetLayer also sets the layer on every child, so it runs after UpdateInfo;
            // the grid items cloned there then end up on "TopUI" too.
            NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
        }
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // The threshold is inclusive: a remainTime of 18000 triggers the prompt and 18001 does
            // not.
            if (info.remainTime <= 18000)
            {
                var itemId = 100242u;
                // When item 100242 is in the bag, its PGoods is appended to GoodsMindUseView's
                // list if that view is already open; otherwise the view is opened with it.
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(itemId) > 0)
                {
                    if (Singleton<GoodsMindUseView>.Instance.IsOpened)
                        Singleton<GoodsMindUseView>.Instance.pgoods.Add(Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(itemId));
                    else
                        Singleton<GoodsMindUseView>.Instance.OpenView(Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(itemId));
                }
                else
                {
                    // When the bag has none, QuickBuyItemView is opened for the item, or the id is
                    // added to its list once if the view is already open, so the id is never
                    // queued twice.
                    if (!Singleton<QuickBuyItemView>.Instance.IsOpened)
                        Singleton<QuickBuyItemView>.Instance.OpenView(itemId);
                    else
                    {
                        if (!Singleton<QuickBuyItemView>.Instance.goodsIsList.Contains(itemId))
                            Singleton<QuickBuyItemView>.Instance.goodsIsList.Add(itemId);
                    }
                }
            }
        }

        private void UpdateInfo()
        {
            info = Singleton<OffHookMode>.Instance.info;
            // The remaining time shows as zero when no info has arrived.
            uint time = 0;
            if (info != null)
                time = info.remainTime;
            // The bracketed hex codes are NGUI colour tags, and "[-]" ends the first colour.
            FindInChild<UILabel>("container/time").text = string.Format("[438adb]{0}[-][e6a824](剩余：{1})", TimeUtil.GetTimeHhmm2(info.hookTime), TimeUtil.GetTimeHhmm2(time));
            // Experience is stored in hundredths of a percent, so an expPre of 2550 shows as
            // 25.5%.
            FindInChild<UILabel>("container/lvl").text = string.Format("{0}级{1}% ==> {2}级{3}%", info.lvlPre, info.expPre / 100f, info.lvlNext, info.expNext / 100f);
            UIGrid grid = FindInChild<UIGrid>("container/scroll/grid");
            // Child "0" of the grid is the template: existing children are reused by index, and
            // each extra reward gets a clone of it.
            GameObject fab = FindChild("container/scroll/grid/0");
            for (int i = 0; i < info.goods.Count; i++)
            {
                GameObject go;
                if (i < grid.transform.childCount)
                    go = grid.transform.GetChild(i).gameObject;
                else
                    go = NGUITools.AddChild(grid.gameObject, fab);
                go.SetActive(true);
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                if (info != null && info.goods != null && info.goods.Count > i)
                {
                    PKeyValue keyValue = info.goods[i];
                    itemContainer.setGoods(keyValue.key);
                    // Each reward slot takes its item id from key and its amount from val.
                    itemContainer.setItemCount(keyValue.val, true);
                    itemContainer.updateGoodsSprite();
                }
                else
                {
                    itemContainer.Clear();
                }
            }
            // Reposition lays the grid out again after children have been added or activated.
            grid.Reposition();
        }

        private void UpdateHandler(object sender, int code)
        {
            // Only code 2 is handled; it closes the WaitingView opened by the button clicks and
            // then the popup itself.
            if (code != 2)
                return;
            Singleton<WaitingView>.Instance.CloseView();
            CloseView();
        }
        public override void RegisterUpdateHandler()
        {
            // This is paired with CancelUpdateHandler so that a closed popup stops reacting to
            // OffHookMode updates.
            Singleton<OffHookMode>.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<OffHookMode>.Instance.dataUpdated -= UpdateHandler;
        }
    }
}
