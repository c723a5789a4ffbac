using System.IO;
using com.game;
using com.game.cmd;
using com.game.module.test;
using com.net.interfaces;
using Kit;
using Proto;

namespace Com.Game.Module.Functions
{
    /// <summary>
    /// The guild auction (162): the lot list of one kind and the bid on a lot. Each reply goes to
    /// GuildAuctionModel, which hands the message to the view with the matching CODE_162_*.
    /// </summary>
    public class GuildAuctionControl : BaseControl<GuildAuctionControl>
    {
        public const int CODE_162_1 = 1;//拍品列表
        public const int CODE_162_2 = 2;//拍卖
        public const int CODE_162_3 = 3;//单个拍品更新

        protected override void NetListener()
        {
            AppNet.main.addCMD(CMD.CMD_162_1, Fun_162_1);
            AppNet.main.addCMD(CMD.CMD_162_2, Fun_162_2);
            AppNet.main.addCMD(CMD.CMD_162_3, Fun_162_3);
        }

        /// <summary>
        /// 请求拍品列表
        /// </summary>
        public void GetAuctionItemsInfo(byte kind)
        {
            MemoryStream stream = Module_162.write_162_1(kind);
            AppNet.gameNet.send(stream);
        }

        public void Send_162_3(uint auctionId)
        {
            MemoryStream stream = Module_162.write_162_3(auctionId);
            AppNet.gameNet.send(stream);
        }

        private void Fun_162_1(INetData data)
        {
            GuildAuctionInfoMsg_162_1 msg = new GuildAuctionInfoMsg_162_1();
            msg.read(data.GetMemoryStream());
            GuildAuctionModel.Instance.DataUpdateWithParam(CODE_162_1, msg);
        }

        private void Fun_162_2(INetData data)
        {
            GuildAuctionBidMsg_162_2 msg = new GuildAuctionBidMsg_162_2();
            msg.read(data.GetMemoryStream());
            GuildAuctionModel.Instance.DataUpdateWithParam(CODE_162_2, msg);
        }

        /// <summary>
        /// The 162_3 reply is read as the bid reply, the form the view takes it in.
        /// </summary>
        private void Fun_162_3(INetData data)
        {
            GuildAuctionBidMsg_162_2 msg = new GuildAuctionBidMsg_162_2();
            msg.read(data.GetMemoryStream());
            GuildAuctionModel.Instance.DataUpdateWithParam(CODE_162_3, msg);
        }
    }
}
