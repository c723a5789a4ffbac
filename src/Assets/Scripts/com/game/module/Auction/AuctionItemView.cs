using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using PCustomDataType;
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
            set { data = value; }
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
            leftTime = data == null ? 0 : System.Math.Max(0L, (long)data.endTime - ServerTime.Instance.Timestamp);
        }
    }
}
