using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>
    /// One entry of an auction list (stall, guild auction, auction house or own lots): which list
    /// it belongs to, its place in that list and the lot it shows. AuctionVo is the auction row
    /// of the lot's goods (its premium is the bid step). isGray marks a lot that can no longer be
    /// bought (the stall greys sold lots).
    /// </summary>
    public class AuctionItemView : MonoBehaviour
    {
        public AuctionMode.ItemType itemType;
        public int index;
        public bool isGray;

        private PAuctionHouse data;

        public PAuctionHouse Data
        {
            get { return data; }
            set
            {
                data = value;
                // The row shows the lot's goods name and price.
                string name, color;
                GoodsConst.GetNameColor(value.goodsId, out name, out color);
                gameObject.FindInChild<UILabel>("name").text = name;
                gameObject.FindInChild<UILabel>("price").text = value.price.ToString();
            }
        }

        /// <summary>
        /// A lot of the buy tab pressed: one of the bids list (type 100) is bid on through
        /// AuctionMode.UpdateItemInfo's confirm, any other opens the tab's DetailView to buy it
        /// outright. A stall row's press is SubSellView's.
        /// </summary>
        private void OnClick()
        {
            AuctionMode mode = Singleton<AuctionMode>.Instance;
            if (itemType == AuctionMode.ItemType.myAuction)
            {
                mode.CurItem = this;
                mode.UpdateItemInfo(new List<PAuctionHouse> { data });
            }
            else if (itemType == AuctionMode.ItemType.auction)
            {
                mode.CurItem = this;
                mode.buyGoodsId = data.goodsId;
                Singleton<SubAuctionView>.Instance.BuyItemView.Show(data);
            }
        }

        public SysAuctionVo AuctionVo
        {
            get { return data == null ? null : BaseDataMgr.instance.GetDataById<SysAuctionVo>(data.goodsId); }
        }

        public void initItem(AuctionMode.ItemType type, int index)
        {
            itemType = type;
            this.index = index;
        }

        public void setIconGray(bool gray)
        {
            isGray = gray;
        }

        /// <summary>
        /// Seconds until the lot's endTime on server time, 0 once it has passed; the list views
        /// refresh it once a second through UpdateLeftTime.
        /// </summary>
        public long leftTime;

        public void UpdateLeftTime()
        {
            leftTime = data == null ? 0 : System.Math.Max(0L, data.endTime - ServerTime.Instance.Timestamp);
        }
    }
}
