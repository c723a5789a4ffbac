/*
 * Shows the player's sell and buy trade records in two grids. Opening the view asks AuctionControl
 * for the records. When AuctionMode raises UPDATE_RECORD_INFO, both grids are rebuilt from
 * listRecordBuy and listRecordSell, reusing the row objects created by earlier updates.
 */
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using com.game.utils;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionRecordView : BaseView<AuctionRecordView>
    {
        private enum record { sell, buy }

        private UIGrid gridSell;
        private UIGrid gridBuy;

        private GameObject recordItem;

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override string url
        {
            get { return "UI/Auction/AuctionRecordView.assetbundle"; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btnClose").onClick = delegate { CloseView(); };
            FindInChild<Button>("btnClear").SetActive(false);
            gridSell = FindInChild<UIGrid>("recordSell");
            gridBuy = FindInChild<UIGrid>("recordBuy");
            recordItem = FindChild("recordItem");
        }

        /// <summary>
        /// Each registration must be matched by CancelUpdateHandler, because += on the event adds
        /// the handler again each time, and a doubled handler would rebuild the grids twice per
        /// update.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<AuctionControl>.Instance.GetAuctionRecord();
        }

        public override void DataUpdated(object sender, int code)
        {
            // This handler receives every AuctionMode code, so anything that is not a record
            // update from AuctionMode is ignored.
            if ( sender == Singleton<AuctionMode>.Instance && code == AuctionMode.UPDATE_RECORD_INFO )
            {
                update(record.buy);
                update(record.sell);
            }
        }

        private void update(record r)
        {
            List<PTradeLog> list;
            UIGrid grid;
            if ( r == record.buy )
            {
                grid = gridBuy;
                list = Singleton<AuctionMode>.Instance.listRecordBuy;
            }
            else
            {
                grid = gridSell;
                list = Singleton<AuctionMode>.Instance.listRecordSell;
            }

            // Rows are found by child name, which is the index given when this method created
            // them, so the grid must hold no other children. The loop walks to the larger of the
            // two counts. With 3 rows and 5 records, rows 0-2 are refilled and rows 3 and 4 are
            // created. With 5 rows and 2 records, rows 0-1 are refilled and rows 2-4 are hidden
            // and kept for later reuse.
            int cc = grid.transform.childCount;
            int nc = list.Count;
            int len = cc > nc ? cc : nc;
            for ( int i = 0 ; i < len ; i++ )
            {
                if ( i + 1 > cc )
                {
                    GameObject go = NGUITools.AddChild(grid.gameObject, recordItem);
                    go.name = i.ToString();
                    setInfo(go, list[i], i);
                }
                else if ( i + 1 > nc )
                {
                    NGUITools.FindChild(grid.gameObject, i + "").SetActive(false);
                }
                else
                {
                    setInfo(NGUITools.FindChild(grid.gameObject, i + ""), list[i], i);
                }
            }
            // Lays the grid out again after rows were added, refilled or hidden.
            grid.Reposition();
        }

        private void setInfo(GameObject go, PTradeLog vo , int index)
        {
            // Activating the row here brings back rows hidden by an earlier, shorter update.
            go.SetActive(true);
            NGUITools.FindInChild<UILabel>(go, "name").text = vo.name;
            NGUITools.FindInChild<UILabel>(go, "price").text = vo.price + "";
            NGUITools.FindInChild<UILabel>(go, "time").text = TimeUtil.GetTimeYyyymmdd3(vo.time);
        }

        private void onBtnClear(GameObject go)
        {
        }
    }
}
