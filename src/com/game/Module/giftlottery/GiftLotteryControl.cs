/*
 * Connects the gift lottery screen to the server over protocol module 29. Each public Request
 * method builds its request with the matching Module_29 writer and sends it on the game
 * connection. NetListener registers a Fun_29_xx handler for each reply, which decodes the reply
 * and passes it to the GiftLotteryMode singleton. The draw-info, draw and join-list requests all
 * read that model's curId, so a basic-info reply, which sets curId, has to arrive first. Draw and
 * join-list replies carry a code, and a nonzero code shows an error and leaves the model
 * unchanged.
 */
using com.net.interfaces;
using com.net;
using com.game.manager;
using Proto;
using com.game.module.test;
using System.IO;
using com.game.consts;
using com.game.Public.Message;

namespace com.game.module.giftlottery
{
    class GiftLotteryControl : BaseControl<GiftLotteryControl>
    {
        /// <summary>
        /// 注册网络监听
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(Module_29.CODE_96, this.Fun_29_96);
            AppNet.main.addCMD(Module_29.CODE_97, this.Fun_29_97);
            AppNet.main.addCMD(Module_29.CODE_98, this.Fun_29_98);
            AppNet.main.addCMD(Module_29.CODE_99, this.Fun_29_99);
        }

        public void RequestGiftLotteryBasicInfo()
        {
            MemoryStream ms = Module_29.write_29_96();
            AppNet.gameNet.send(ms);
        }

        void Fun_29_96(INetData data)
        {
            GiftLotteryBasicInfoMsg_29_96 msg = new GiftLotteryBasicInfoMsg_29_96();
            msg.read(data.GetMemoryStream());
            Singleton<GiftLotteryMode>.Instance.UpdateGiftLotteryBasicInfoMsg(msg);
        }

        public void RequestGiftLotteryDrawInfo()
        {
            // Asks for the live state of the lottery named by the model's curId. The view sends
            // this when it opens, every 2 seconds while the lottery is showing, and after each
            // successful draw.
            MemoryStream ms = Module_29.write_29_97(Singleton<GiftLotteryMode>.Instance.curId);
            AppNet.gameNet.send(ms);
        }

        void Fun_29_97(INetData data)
        {
            GiftLotteryDrawInfoMsg_29_97 msg = new GiftLotteryDrawInfoMsg_29_97();
            msg.read(data.GetMemoryStream());
            Singleton<GiftLotteryMode>.Instance.UpdateGiftLotteryDrawInfoMsg(msg);
        }

        public void RequestGiftLotteryDraw(byte times)
        {
            // times is the number of draws; the view only ever passes 1 or 10.
            MemoryStream ms = Module_29.write_29_98(Singleton<GiftLotteryMode>.Instance.curId, times);
            AppNet.gameNet.send(ms);
        }

        void Fun_29_98(INetData data)
        {
            GiftLotteryDrawMsg_29_98 msg = new GiftLotteryDrawMsg_29_98();
            msg.read(data.GetMemoryStream());
            // A nonzero code goes to the error manager and the model is not told, so a failed draw
            // does not trigger a draw-info refresh.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The reply's content is not forwarded; the model only raises UPDATE_CODE_3, and the
            // view answers that by requesting fresh draw info.
            Singleton<GiftLotteryMode>.Instance.UpdateGiftLotteryDrawMsg();
        }

        public void RequestGiftLotteryJoinInfo(byte page)
        {
            // page starts at 1, and the view's AddMore advances it from the last stored page.
            MemoryStream ms = Module_29.write_29_99(Singleton<GiftLotteryMode>.Instance.curId, page);
            AppNet.gameNet.send(ms);
        }

        void Fun_29_99(INetData data)
        {
            GiftLotteryJoinInfoMsg_29_99 msg = new GiftLotteryJoinInfoMsg_29_99();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The model appends each successful page to the list it already holds.
            Singleton<GiftLotteryMode>.Instance.UpdateGiftLotteryJoinInfoMsg(msg);
        }
    }
}
