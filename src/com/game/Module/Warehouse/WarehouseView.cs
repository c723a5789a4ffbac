/*
 * Warehouse window that hosts the WarehouseLeft and WarehouseRight panes. Init binds fresh pane
 * instances to the left and right child objects. Each open sets WarehouseMode.curPage to warehouse
 * 1 before opening the panes, and closing or clearing the window closes or clears both panes.
 */
using com.game.module.test;
using com.game.module.Bag;
using UnityEngine;

namespace com.game.module.Warehouse
{
    class WarehouseView : BaseView<WarehouseView>
    {
        WarehouseRight right;
        WarehouseLeft left = new WarehouseLeft();

        public override string url
        {
            get
            {
                return "UI/Warehouse/WarehouseView.assetbundle";
            }
        }

        public override bool IsShowMoney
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
                return ViewLayer.HighLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool waiting
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        public override int panelID
        {
            get
            {
                return 175;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject e)
            {
                CloseView();
            };
            // The panes are recreated on each Init and take their child objects from the newly
            // loaded window.
            left = new WarehouseLeft();
            right = new WarehouseRight();
            right.gameObject = FindChild("right");
            left.gameObject = FindChild("left");
        }

        protected override void HandleBeforeCloseView()
        {
            right.CloseView();
            left.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // Set before the panes open, so the left pane's curPage-based goods, capacity and page
            // count refer to warehouse 1 and match its reset labels.
            Singleton<WarehouseMode>.Instance.curPage = BagModel.WAREHOUSE_POS_1;
            left.OpenView();
            right.OpenView();
        }

        public override void Clear()
        {
            right.Clear();
            left.Clear();
        }
    }
}
