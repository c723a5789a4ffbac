/*
 * Exchange list shown as a subview of the blood screen. Show requests exchange info from
 * BloodControl. BloodMode notifications then drive it: code 9 rebuilds one Item per entry of
 * expExchangeList, and code 10 refreshes the item for goods 900030 with
 * BloodMode.GetBloodExpInfo(0). A GoodsMode goods update refreshes every item's count. Listeners
 * are added in OnRegiest and removed in OnRemove, and both showing and hiding update BloodView's
 * soul display.
 */
using com.game.consts;
using Com.Game.Module.Role;
using com.game.module.test;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Blood
{
    using Com.Game.Module.CommonNewItemsAlert;

    public class AddView :SimpleView
    {
        #region   成员变量

        // 格子列表
        private UIGrid grid;

        // 热卖Item列表
        private List<Item> items;

        #endregion

        #region  属性

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        #endregion

        #region  公共方法

        /// <summary>
        /// 更新视图
        /// </summary>
        public void UpdateView()
        {
            // VoUtils.GetGameObjList supplies cells for the list length; cell i shows entry i.
            List<PKeyValue> pKeyValues = Singleton<BloodMode>.Instance.expExchangeList;
            List<GameObject> gameObjs = VoUtils.GetGameObjList(grid, pKeyValues.Count);
            GameObject obj = null;

            // The list is cleared rather than replaced and refilled in cell order. It stays null
            // until the first rebuild, which both update handlers check for.
            if (items != null) items.Clear();
            else items = new List<Item>();

            for (int i = 0; i < gameObjs.Count; ++i )
            {
                obj = gameObjs[i];
                // Adds an Item component only when the cell has none, so reused cells keep theirs.
                Item item =  NGUITools.AddMissingComponent<Item>(obj);
                item.UpdateData(pKeyValues[i]);
                items.Add(item);

            }
        }

        public override void Show()
        {
            base.Show();
            // A request goes out on every show; the list itself is drawn when BloodMode raises
            // code 9, not here.
            Singleton<BloodControl>.Instance.RequestForBloodExpInfo();
            Singleton<BloodView>.Instance.UpdateSoulDisplayVisible();
        }

        public override void Hide()
        {
            base.Hide();
            // Hiding clears the new-items alert's exclusions before the soul display is updated.
            Singleton<CommonNewItemsAlertView>.Instance.ClearExclude();
            Singleton<BloodView>.Instance.UpdateSoulDisplayVisible();
        }
        #endregion

        #region  私有方法

        protected override void Init()
        {
            base.Init();

            grid = FindInChild<UIGrid>("panel/grid");
            // The child named 0 starts hidden; the visible cells come from VoUtils.GetGameObjList.
            grid.FindChild("0").SetActive(false);
        }

        protected override void OnRegiest()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdate;
            Singleton<BloodMode>.Instance.dataUpdated += DataUpdate;
        }

        protected override void OnRemove()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdate;
            Singleton<BloodMode>.Instance.dataUpdated -= DataUpdate;
        }

        void DataUpdate(object sender, int code)
        {
            if (sender == Singleton<GoodsMode>.Instance)
            {
                // Count refreshes are skipped until the list has been built once.
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS && items != null)
                {
                    foreach(Item item in items)
                    {
                        item.UpdateCount();
                    }
                }
            }

            if (sender == Singleton<BloodMode>.Instance)
            {
                // Other BloodMode codes are ignored by this view.
                switch (code)
                {
                    case 9:
                        UpdateView();
                        break;
                    case 10:
                        UpdateExchangeInfo();
                        break;
                }
            }
        }


        private void UpdateExchangeInfo()
        {
            // Nothing to update before the first rebuild.
            if (items == null)
                return;

            PKeyValue pKeyValue = Singleton<BloodMode>.Instance.GetBloodExpInfo(0);
            foreach (Item item in items)
            {
                // Only the first item whose goodsId is 900030 receives the new data; if none
                // matches, nothing changes.
                if (item.goodsId == 900030)
                {
                    item.UpdateData(pKeyValue);
                    break;
                }
            }
        }

        #endregion
    }
}
