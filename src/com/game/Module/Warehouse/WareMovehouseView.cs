/*
 * A two-panel warehouse screen shown as a city view with the money bar. Init binds a
 * WarehouseRight and a WarehouseLeft to the right and left child objects. Open, close and Clear
 * are each passed on to both panels, and each open first sets WarehouseMode.curPage to 3.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.Warehouse;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace com.game.module.Warehouse
{
    class WareMovehouseView : BaseView<WareMovehouseView>
    {

        WarehouseLeft left;
        WarehouseRight right;

        public WareMovehouseView()
        {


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
                return ViewLayer.NoneLayer;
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
        public override int panelID
        {
            get { return 175; }
        }
        protected override void Init()
        {

            // The panels are plain objects given their GameObject here, so Init must run before
            // HandleAfterOpenView opens them.
            this.right = new WarehouseRight();
            this.left = new WarehouseLeft();

            this.right.gameObject = FindChild("right");
            this.left.gameObject = FindChild("left");

        }

        protected override void HandleBeforeCloseView()
        {
            this.right.CloseView();
            this.left.CloseView();
        }

        protected override void HandleAfterOpenView()
        {

            // curPage is set before either panel opens, so both see the same value.
            Singleton<WarehouseMode>.Instance.curPage = 3;
           
            // The left panel opens before the right, while on close the right panel is closed
            // first.
            left.OpenView();
            right.OpenView();
        }


        public override void Clear()
        {
            this.right.Clear();
            this.left.Clear();
        }

    }
}
