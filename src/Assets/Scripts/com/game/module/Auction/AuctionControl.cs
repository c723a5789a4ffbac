using com.game;
using com.game.Public.Message;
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
    /// The auction house: its requests go out through Module_71 and each reply goes to its reader
    /// in AuctionMode. No message came with the game for the listings (71_1-71_3), the stall
    /// (71_4), the sale (71_30), the followed items (71_31, 71_32) and the trade password
    /// (71_36-71_39): those ids and layouts were chosen from their users.
    /// </summary>
    public class AuctionControl : BaseControl<AuctionControl>
    {
        protected override void NetListener()
        {
            // Command id = 71 * 256 + message.
            AppNet.main.addCMD(18181u, Fun_71_5);
            AppNet.main.addCMD(18184u, Fun_71_8);
            AppNet.main.addCMD(18216u, Fun_71_40);
            AppNet.main.addCMD(18177u, Fun_71_1);
            AppNet.main.addCMD(18178u, Fun_71_2);
            AppNet.main.addCMD(18179u, Fun_71_3);
            AppNet.main.addCMD(18180u, Fun_71_4);
            AppNet.main.addCMD(18206u, Fun_71_30);
            AppNet.main.addCMD(18212u, Fun_71_36);
            AppNet.main.addCMD(18213u, Fun_71_37);
            AppNet.main.addCMD(18214u, Fun_71_38);
            AppNet.main.addCMD(18215u, Fun_71_39);
            AppNet.main.addCMD(18207u, Fun_71_31);
            AppNet.main.addCMD(18208u, Fun_71_32);
        }

        /// <summary>
        /// Listings of one type / subtype, filtered by grade and job, one page at a time.
        /// </summary>
        public void GetAuctionInfo(byte type, byte subType, byte grade, byte job, byte page)
        {
            AppNet.gameNet.send(Module_71.write_71_1(type, subType, grade, job, page));
        }

        public void GetSubtypeInfo(byte type)
        {
            AppNet.gameNet.send(Module_71.write_71_2(type));
        }

        /// <summary>
        /// The listings of one item (focusId), one page at a time.
        /// </summary>
        public void GetSellItemInfo(uint focusId, byte page)
        {
            AppNet.gameNet.send(Module_71.write_71_3(focusId, page));
        }

        /// <summary>
        /// The player's own stall.
        /// </summary>
        public void GetStallInfo()
        {
            AppNet.gameNet.send(Module_71.write_71_4());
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
            SendWithPsw(() => AppNet.gameNet.send(Module_71.write_71_5(id, isFixedPrice, Singleton<AuctionMode>.Instance.psw ?? "")));
        }

        public void Sell(uint id, uint num)
        {
            SendWithPsw(() => AppNet.gameNet.send(Module_71.write_71_30(id, num, Singleton<AuctionMode>.Instance.psw ?? "")));
        }

        /// <summary>
        /// A trade with a password set asks for it first (AuctionPswVerify), unless the player chose
        /// not to be asked again.
        /// </summary>
        private void SendWithPsw(Action send)
        {
            AuctionMode mode = Singleton<AuctionMode>.Instance;
            if (mode.isSetPsw && !mode.noMoreTipAuctionPsw) Singleton<AuctionPswVerify>.Instance.OpenView(() => send());
            else send();
        }

        public void Focus(List<PAuctionHouseFocus> list)
        {
            AppNet.gameNet.send(Module_71.write_71_32(list));
        }

        /// <summary>
        /// Asks whether a trade password is set; callback (may be null) is to run once the answer
        /// is in AuctionMode.isSetPsw.
        /// </summary>
        public void requestPswInfo(Action callback)
        {
            pswInfoCallback = callback;
            AppNet.gameNet.send(Module_71.write_71_36());
        }

        private Action pswInfoCallback;

        public void requestSetPsw(string psw)
        {
            AppNet.gameNet.send(Module_71.write_71_37(psw));
        }

        public void requestModifyPsw(string oldPsw, string newPsw)
        {
            AppNet.gameNet.send(Module_71.write_71_38(oldPsw, newPsw));
        }

        public void requestCancelPsw(string psw)
        {
            AppNet.gameNet.send(Module_71.write_71_39(psw));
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

        /// <summary>
        /// A nonzero code refuses a trade's password: the next trade asks for it again.
        /// </summary>
        private void Fun_71_36(INetData data)
        {
            AuctionHousePswInfoMsg_71_36 msg = new AuctionHousePswInfoMsg_71_36();
            msg.read(data.GetMemoryStream());
            Singleton<AuctionMode>.Instance.isSetPsw = msg.isSetPsw;
            if (msg.code != 0)
            {
                Singleton<AuctionMode>.Instance.noMoreTipAuctionPsw = false;
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Action callback = pswInfoCallback;
            pswInfoCallback = null;
            if (callback != null) callback();
        }

        private void Fun_71_37(INetData data)
        {
            AuctionHouseSetPswMsg_71_37 msg = new AuctionHouseSetPswMsg_71_37();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<AuctionMode>.Instance.isSetPsw = true;
            MessageManager.Show("交易密码设置成功", MessageManager.ShowType.NORMAL);
        }

        private void Fun_71_38(INetData data)
        {
            AuctionHouseModifyPswMsg_71_38 msg = new AuctionHouseModifyPswMsg_71_38();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show("交易密码修改成功", MessageManager.ShowType.NORMAL);
        }

        private void Fun_71_39(INetData data)
        {
            AuctionHouseCancelPswMsg_71_39 msg = new AuctionHouseCancelPswMsg_71_39();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<AuctionMode>.Instance.isSetPsw = false;
            MessageManager.Show("交易密码已取消", MessageManager.ShowType.NORMAL);
        }

        private void Fun_71_4(INetData data)
        {
            AuctionHouseStallMsg_71_4 msg = new AuctionHouseStallMsg_71_4();
            msg.read(data.GetMemoryStream());
            Singleton<AuctionMode>.Instance.UpdateMyStallInfo(msg.stall);
        }

        /// <summary>
        /// A refused sale shows its code's message; a sale made refreshes the bag's goods for sale
        /// and the stall.
        /// </summary>
        private void Fun_71_30(INetData data)
        {
            AuctionHouseSellMsg_71_30 msg = new AuctionHouseSellMsg_71_30();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<AuctionMode>.Instance.SellSuccess();
        }

        private void Fun_71_1(INetData data)
        {
            AuctionHouseInfoMsg_71_1 msg = new AuctionHouseInfoMsg_71_1();
            msg.read(data.GetMemoryStream());
            Singleton<AuctionMode>.Instance.UpdateInfo(msg.page, msg.pageSum, msg.list);
        }

        private void Fun_71_2(INetData data)
        {
            AuctionHouseSubtypeMsg_71_2 msg = new AuctionHouseSubtypeMsg_71_2();
            msg.read(data.GetMemoryStream());
            Singleton<AuctionMode>.Instance.UpdateSubtypeInfo(msg.list);
        }

        private void Fun_71_3(INetData data)
        {
            AuctionHouseSellItemMsg_71_3 msg = new AuctionHouseSellItemMsg_71_3();
            msg.read(data.GetMemoryStream());
            Singleton<AuctionMode>.Instance.UpdateHouseBade(msg.page, msg.pageSum, msg.list);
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
