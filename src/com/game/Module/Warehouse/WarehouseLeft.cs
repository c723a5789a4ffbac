/*
 * Left pane of the warehouse window: a paged grid of the goods stored in the warehouse page
 * selected by WarehouseMode.curPage. Goods, capacity and page count are all read per page from
 * WarehouseMode, so switching curPage and refreshing shows the other warehouse. Clicking a stored
 * item takes it back to the bag, and clicking a locked cell starts a slot unlock.
 * WarehouseMode.dataUpdated events drive refreshes between RegisterUpdateHandler and
 * CancelUpdateHandler.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Proto;
using UnityEngine;
using com.game.data;
using com.game.Public.Confirm;
using com.game.module.Bag;
using Com.Game.Module.Role;
using PCustomDataType;
using com.u3d.bases.debug;

namespace com.game.module.Warehouse
{
    public class WarehouseLeft : BagBaseView<WarehouseLeft>
    {
        Button btn_add;
        Button btn_sub;
        Button btn_sort;
        UILabel lab_page;
        UILabel lab_name;

        public bool isSaveMode = true;

        /// <summary>
        /// Read once, when the pane is created, from misc config 1051. Row 0 is used for warehouse
        /// 1 and row 1 for warehouse 2, and column 1 holds that warehouse's slot total.
        /// </summary>
        uint[][] pageNumMax = BaseDataMgr.instance.GetDataById<SysMiscClient>(1051).num;

        protected override int PageItemNum
        {
            get
            {
                return 25;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Page count is the page's slot total divided by 25 items per page, truncated. E.g. 100
        /// gives 4 pages, and 110 also gives 4.
        /// </summary>
        protected override int PageNumMax
        {
            get
            {
                if (Singleton<WarehouseMode>.Instance.curPage == BagModel.WAREHOUSE_POS_1)
                {
                    return (int)pageNumMax[0][1] / PageItemNum;
                }
                return (int)pageNumMax[1][1] / PageItemNum;
            }
        }

        protected override Dictionary<int, PGoods> GoodsDic
        {
            get
            {
                return Singleton<WarehouseMode>.Instance.GoodsPosDic;
            }
        }

        protected override int Capacity
        {
            get
            {
                if (Singleton<WarehouseMode>.Instance.curPage == BagModel.WAREHOUSE_POS_1)
                {
                    return Singleton<WarehouseMode>.Instance.capacity;
                }
                return Singleton<WarehouseMode>.Instance.capacity1;
            }
        }

        protected override void OnItemClick(BagItemView cell)
        {
            if (cell.isLock)
            {
                // If the bag holds no unlock item, the guide for obtaining one opens instead of
                // sending the unlock request.
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(ItemCode.BAGOPENITEM, -1) == 0)
                {
                    Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(ItemCode.BAGOPENITEM);
                    return;
                }
                Singleton<WarehouseMode>.Instance.ReqUnLockBag(cell.pos);
            }
            else if (cell.item.GoodsInfo != null && Singleton<WarehouseMode>.Instance.canMove)
            {
                Singleton<WarehouseControl>.Instance.GetFromWarehouse(Singleton<WarehouseMode>.Instance.curPage, cell.item.Id);
            }
        }

        protected override void Init()
        {
            base.Init();
            btn_sort = FindInChild<Button>("btn_sort");
            btn_sort.onClick = OnSortBtnClick;
            btn_add = FindInChild<Button>("btn_add");
            btn_sub = FindInChild<Button>("btn_sub");
            lab_page = FindInChild<UILabel>("lab_page");
            lab_name = FindInChild<UILabel>("lab_name");
            btn_sub.onClick = btn_add.onClick = OnPageChange;
        }


        /// <summary>
        /// Add and sub share this handler, and both toggle between the two warehouse pages. Any
        /// other curPage value does nothing.
        /// </summary>
        void OnPageChange(GameObject go)
        {

            if (Singleton<WarehouseMode>.Instance.curPage == BagModel.WAREHOUSE_POS_2)
            {
                Singleton<WarehouseMode>.Instance.curPage = BagModel.WAREHOUSE_POS_1;
                this.UpdateRecentAchievements(true);
                lab_page.text = "1/2";
                lab_name.text = "我的仓库1";
            }
            else if (Singleton<WarehouseMode>.Instance.curPage == BagModel.WAREHOUSE_POS_1)
            {
                Singleton<WarehouseMode>.Instance.curPage = BagModel.WAREHOUSE_POS_2;
                this.UpdateRecentAchievements(true);
                lab_page.text = "2/2";
                lab_name.text = "我的仓库2";
            }
        }
        void OnSortBtnClick(GameObject go)
        {
            // curPage is passed as the container to sort.
            Singleton<GoodsControl>.Instance.ReqSort(Singleton<WarehouseMode>.Instance.curPage);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<WarehouseMode>.Instance.dataUpdated += UpdateGoodsHandler;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<WarehouseMode>.Instance.dataUpdated -= UpdateGoodsHandler;
        }

        /// <summary>
        /// A goods change refreshes the items and the capacity. A slot count change refreshes the
        /// capacity and the lock state.
        /// </summary>
        private void UpdateGoodsHandler(object sender, int code)
        {
            if (code == WarehouseMode.UPDATE_GOODS)
            {
                UpdateGoodsInfo();
                UpdateCapacity();
            }
            else if (code == WarehouseMode.UPDATE_BAG_COUNT)
            {
                UpdateCapacity();
                UpdateLockState();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Labels are reset to page 1. This matches WarehouseView, which sets curPage to page 1
            // before opening this pane.
            lab_page.text = "1/2";
            lab_name.text = "我的仓库1";
            base.HandleAfterOpenView();
        }

        protected override void OnAddCompleteEx(BagItemView cell)
        {

        }
    }
}
