/*
 * Right pane of the warehouse window: a paged grid of the player's bag, 30 items per page over 4
 * pages, read from GoodsMode's All category. Clicking an unlocked item opens WarehouseTipeView to
 * deposit it, and clicking a locked cell asks GoodsControl to unlock bag slots.
 * GoodsMode.dataUpdated events drive refreshes while the handler is registered.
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

namespace com.game.module.Warehouse
{
    public class WarehouseRight : BagBaseView<WarehouseRight>
    {
        Button btn_sort;

        bool isSaveMode = true;

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        protected override int PageItemNum
        {
            get
            {
                return 30;
            }
        }

        protected override int PageNumMax
        {
            get
            {
                return 4;
            }
        }

        protected override Dictionary<int, PGoods> GoodsDic
        {
            get
            {
                return Singleton<GoodsMode>.Instance.GetPGoodsByCategory(GoodsMode.BagCategory.All);
            }
        }

        protected override int Capacity
        {
            get
            {
                return Singleton<GoodsMode>.Instance.capacity;
            }
        }

        protected override void OnItemClick(BagItemView cell)
        {
            if (cell.isLock)
            {
                Singleton<GoodsControl>.Instance.ReqUnLockBag(cell.pos);
            }
            else if (cell.item.GoodsInfo != null && Singleton<WarehouseMode>.Instance.canMove)
            {
                Singleton<WarehouseTipeView>.Instance.OpenTheView(cell);
            }
        }

        protected override void Init()
        {
            base.Init();
            btn_sort = FindInChild<Button>("btn_sort");
            btn_sort.onClick = OnSortBtnClick;
        }

        /// <summary>
        /// Stores the flag, then redraws the goods.
        /// </summary>
        public void ChangeSaveMode(bool isSaveMode)
        {
            this.isSaveMode = isSaveMode;
            UpdateGoodsInfo();
        }

        void OnSortBtnClick(GameObject go)
        {
            // Requests a sort of container 1, where the left pane passes the warehouse page
            // instead.
            Singleton<GoodsControl>.Instance.ReqSort(1);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated += UpdateGoodsHandler;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateGoodsHandler;
        }

        /// <summary>
        /// The update codes are read from the GoodsMode instance, not from the WarehouseMode
        /// constants.
        /// </summary>
        private void UpdateGoodsHandler(object sender, int code)
        {
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateGoodsInfo();
                UpdateCapacity();
            }
            else if (code == Singleton<GoodsMode>.Instance.UPDATE_BAG_COUNT)
            {
                UpdateCapacity();
                UpdateLockState();
            }
        }

        protected override void OnAddCompleteEx(BagItemView cell)
        {
        }
    }
}
