using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.Auction
{
    /// <summary>
    /// The auction house. The replies that have message classes (buy / bid 71_5, trade records
    /// 71_8, focus notice 71_40) go to AuctionMode, and their two requests go out through
    /// Module_71. The other auction requests have no reply message in src/Proto, so those
    /// methods send nothing.
    /// </summary>
    public class AuctionControl : BaseControl<AuctionControl>
    {
        protected override void NetListener()
        {
            // Command id = 71 * 256 + message.
            AppNet.main.addCMD(18181u, Fun_71_5);
            AppNet.main.addCMD(18184u, Fun_71_8);
            AppNet.main.addCMD(18216u, Fun_71_40);
            AppNet.main.addCMD(18207u, Fun_71_31);
            AppNet.main.addCMD(18208u, Fun_71_32);
        }

        /// <summary>
        /// Listings of one type / subtype, filtered by grade and job, one page at a time.
        /// </summary>
        public void GetAuctionInfo(byte type, byte subType, byte grade, byte job, byte page)
        {
        }

        public void GetSubtypeInfo(byte type)
        {
        }

        /// <summary>
        /// The listings of one item (focusId), one page at a time.
        /// </summary>
        public void GetSellItemInfo(uint focusId, byte page)
        {
        }

        /// <summary>
        /// The player's own stall.
        /// </summary>
        public void GetStallInfo()
        {
        }

        public void GetAuctionRecord()
        {
            AppNet.gameNet.send(Module_71.write_71_8());
        }

        /// <summary>
        /// Buys a listing outright (isFixedPrice 1) or bids on it (0).
        /// </summary>
        public void Buy(uint id, byte isFixedPrice)
        {
            AppNet.gameNet.send(Module_71.write_71_5(id, isFixedPrice));
        }

        public void Sell(uint id, uint num)
        {
        }

        public void Focus(List<PAuctionHouseFocus> list)
        {
            AppNet.gameNet.send(Module_71.write_71_32(list));
        }

        /// <summary>
        /// Asks whether a trade password is set; callback (may be null) is to run once the answer
        /// is in AuctionMode.isSetPsw, which needs the password reply message.
        /// </summary>
        public void requestPswInfo(Action callback)
        {
        }

        public void requestSetPsw(string psw)
        {
        }

        public void requestModifyPsw(string oldPsw, string newPsw)
        {
        }

        public void requestCancelPsw(string psw)
        {
        }

        private void Fun_71_5(INetData data)
        {
            AuctionHouseBidMsg_71_5 msg = new AuctionHouseBidMsg_71_5();
            msg.read(data.GetMemoryStream());
            Singleton<AuctionMode>.Instance.BuySuccess(msg);
        }

        private void Fun_71_8(INetData data)
        {
            AuctionHouseTradeLogMsg_71_8 msg = new AuctionHouseTradeLogMsg_71_8();
            msg.read(data.GetMemoryStream());
            Singleton<AuctionMode>.Instance.UpdateRecordInfo(msg.saleLog, msg.buyLog);
        }

        private void Fun_71_40(INetData data)
        {
            AuctionHouseAuctionFocusNoticeMsg_71_40 msg = new AuctionHouseAuctionFocusNoticeMsg_71_40();
            msg.read(data.GetMemoryStream());
            Singleton<AuctionMode>.Instance.ShowAuctionHouseFocusTips(msg);
        }

        private void Fun_71_31(INetData data)
        {
            AuctionHouseFocusInfoMsg_71_31 msg = new AuctionHouseFocusInfoMsg_71_31();
            msg.read(data.GetMemoryStream());
            Singleton<AuctionMode>.Instance.AuctionHouseFocusInfo(msg.list);
        }

        private void Fun_71_32(INetData data)
        {
            AuctionHouseFocusUpdateMsg_71_32 msg = new AuctionHouseFocusUpdateMsg_71_32();
            msg.read(data.GetMemoryStream());
            Singleton<AuctionMode>.Instance.UpdateAuctionHouseFocusInfo(msg.list);
        }
    }
}
