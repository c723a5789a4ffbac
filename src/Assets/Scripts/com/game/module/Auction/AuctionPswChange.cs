/*
 * Menu that routes to the modify or cancel password dialog and then closes itself.
 */
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionPswChange : BaseView<AuctionPswChange>
    {
        private Button btn1;
        private Button btn2;

        public override string url
        {
            get { return "UI/Auction/AuctionPswChange.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
            btn1 = FindInChild<Button>("btn_update");
            btn2 = FindInChild<Button>("btn_cancel");
            // Both buttons share onConfirm, which tells them apart by comparing the clicked object
            // with btn1. Any other object opens the cancel dialog, and the next dialog opens
            // before this one closes.
            btn1.onClick = btn2.onClick = onConfirm;
        }

        private void onConfirm(GameObject go)
        {
            if (go == btn1.gameObject) Singleton<AuctionPswModify>.Instance.OpenView();
            else Singleton<AuctionPswCancel>.Instance.OpenView();
            CloseView();
        }
    }
}
