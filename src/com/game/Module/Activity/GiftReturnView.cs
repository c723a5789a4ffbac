/*
 * Shows the return-gift rows of one activity. When the view opens, and whenever ActivityMode
 * reports update code 19, it looks up the PCostReturnGift whose id equals ActivityId in
 * ActivityMode.ListGiftReturn. It then lays that entry's goods list onto grid children, cloning
 * the first row when more are needed. Each row's claim button sends ActivityId together with the
 * row position, which is read back from the row's name. ActivityId therefore needs to be set
 * before the view opens.
 */
using PCustomDataType;
using com.game.module.test;
using System.Collections.Generic;
using System;
using Com.Game.Module.Activity;
using com.game.utils;
using UnityEngine;

namespace com.game.module.Activity
{
    class GiftReturnView:BaseView<GiftReturnView>
    {
        public uint ActivityId;
        private GameObject goTemplate;
        private UIGrid grid;

        public override bool IsLazyUI
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
 	         base.Init();
            // grid/0 is both the first row and the template that later rows are cloned from.
            goTemplate = FindChild("grid/0");
            grid = FindInChild<UIGrid>("grid");
        }

        protected override void HandleAfterOpenView()
        {
 	         base.HandleAfterOpenView();
             update(ActivityMode.Instance.ListGiftReturn);
        }

        public override void RegisterUpdateHandler()
        {
 	         base.RegisterUpdateHandler();
             // Paired with the removal in CancelUpdateHandler, so a closed view stops receiving
             // refreshes.
             ActivityMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
 	        base.CancelUpdateHandler();
            ActivityMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
 	         base.DataUpdated(sender, code);
             if (sender == ActivityMode.Instance && code == 19)
             {
                 update(ActivityMode.Instance.ListGiftReturn);
             }
        }

        private void update(List<PCostReturnGift> list)
        {
            // A missing list, or no entry for ActivityId, leaves the current rows as they are.
            if (list == null) return;
            PCostReturnGift vo = list.Find(o=>o.id == ActivityId);
            if (vo == null) return;
            // Walks the larger of entry count and child count. E.g. 3 entries over 5 children
            // fills rows 0 to 2 and hides rows 3 and 4, while 6 entries over 4 children clones two
            // new rows.
            for (int i = 0, total = Math.Max(vo.list.Count, grid.transform.childCount); i < total; i++)
            {
                if (i >= vo.list.Count)
                {
                    grid.transform.GetChild(i).gameObject.SetActive(false);
                    continue;
                }
                if (i >= grid.transform.childCount)
                {
                    GameObject go = NGUITools.AddChild(grid.gameObject, goTemplate);
                    setInfo(go, vo.list[i]);
                }
                else
                {
                    setInfo(grid.transform.GetChild(i).gameObject, vo.list[i]);
                }
            }
        }

        private void setInfo(GameObject go, PCostReturnGoods vo)
        {
            go.SetActive(true);
            // The row name stores pos so the button handler can parse it back; pos must fit in a
            // byte for byte.Parse to succeed.
            go.name = vo.pos + "";
            string cost, reward, q;
            com.game.consts.GoodsConst.GetNameColor(vo.costId, out cost, out q);
            com.game.consts.GoodsConst.GetNameColor(vo.returnId, out reward, out q);

            // Format string 100 takes cost count, cost name, return count and return name, in that
            // order. The quality output of GetNameColor is discarded.
            go.FindInChild<UILabel>("desc").text
                    = string.Format(ColorUtils.GetColorText("[925d3c]", LanguageManager.GetWord("GiftReturnView_100")),
                    vo.costNum, ColorUtils.GetColorText("[96612d]", cost),
                    vo.returnNum, ColorUtils.GetColorText("[96612d]", reward));

            Transform items = go.FindInChild<Transform>("items");
            for (int i = 0; i < items.childCount; i++)
            {
                GameObject itemGo = items.GetChild(i).gameObject;
                // Only the first item slot is used, showing the returned goods with rewardNum; any
                // other slots are hidden.
                if (i == 0)
                {
                    ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(itemGo).initContainer();
                    itemContainer.setGoods(vo.returnId, 0, true);
                    itemContainer.setItemCount(vo.rewardNum, true, false, false, 1);
                    itemContainer.updateGoodsSprite();
                }
                else
                {
                    itemGo.SetActive(false);
                }
            }

            Button btn = go.FindInChild<Button>("btn_get");
            // A zero rewardNum disables claiming for this row.
            btn.isEnabled = vo.rewardNum != 0;
            btn.onClick = (o) =>
            {
                // The button's direct parent must be the row, because that parent's name supplies
                // the position.
                ActivityMode.Instance.GetGiftReturn(ActivityId, byte.Parse(o.transform.parent.name));
            };
        }
    }
}
