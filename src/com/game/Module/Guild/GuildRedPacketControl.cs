/*
 * Receives the nine red-packet messages of protocol module 113 and hands the decoded data to
 * GuildRedPacketMode. NetListener binds each ProtoMsg command id to a handler. Each handler builds
 * the matching message type and reads it from the received stream. Most handlers then pass the
 * package to a GuildRedPacketMode update method and close WaitingView. The 113_3 and 113_5
 * handlers check package.code first and, on a non-zero code, show the error through
 * ErrorCodeManager instead of updating. The 113_8 handler forwards nothing to the mode, and the
 * 113_9 handler only reads its package.
 */
using Com.Game.Module.Waiting;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Guild
{
    public class GuildRedPacketControl : BaseControl<GuildRedPacketControl>
    {
        protected override void NetListener()
        {
            // Handler numbers follow the 113_N message types they decode, the same numbers
            // GuildRedPacketMode uses for its write_113_N requests.
            AppNet.main.addCMD((uint)ProtoMsg.PayRedPacketGuildNotice, Fun_113_1);
            AppNet.main.addCMD((uint)ProtoMsg.PayRedPacketGuildInfo, Fun_113_2);
            AppNet.main.addCMD((uint)ProtoMsg.PayRedPacketSend, Fun_113_3);
            AppNet.main.addCMD((uint)ProtoMsg.PayRedPacketNew, Fun_113_4);
            AppNet.main.addCMD((uint)ProtoMsg.PayRedPacketDetail, Fun_113_5);
            AppNet.main.addCMD((uint)ProtoMsg.PayRedPacketLuckery, Fun_113_6);
            AppNet.main.addCMD((uint)ProtoMsg.PayRedPacketRedRecord, Fun_113_7);
            AppNet.main.addCMD((uint)ProtoMsg.PayRedPacketGrab, Fun_113_8);
            AppNet.main.addCMD((uint)ProtoMsg.PayRedPacketDeleteNew, Fun_113_9);
        }

        private void Fun_113_1(INetData receiveData)
        {
            PayRedPacketGuildNoticeMsg_113_1 package = new PayRedPacketGuildNoticeMsg_113_1();
            package.read(receiveData.GetMemoryStream());
            Singleton<GuildRedPacketMode>.Instance.UpdateGuildRedPacketNotice(package);
            // WaitingView is closed after the mode raises its event, so listeners run while the
            // waiting indicator is still shown.
            Singleton<WaitingView>.Instance.CloseView();
        }

        private void Fun_113_2(INetData receiveData)
        {
            PayRedPacketGuildInfoMsg_113_2 package = new PayRedPacketGuildInfoMsg_113_2();
            package.read(receiveData.GetMemoryStream());
            Singleton<GuildRedPacketMode>.Instance.UpdateGuildRedPacket(package);
            Singleton<WaitingView>.Instance.CloseView();
        }
        private void Fun_113_3(INetData receiveData)
        {
            PayRedPacketSendMsg_113_3 package = new PayRedPacketSendMsg_113_3();
            package.read(receiveData.GetMemoryStream());
            // A non-zero code shows that error and skips the mode update. On zero, a localized
            // message is shown before UpdateGuildRedPacketState raises its event. WaitingView
            // closes in both cases.
            if(package.code != 0)
            {
                ErrorCodeManager.ShowError(package.code);
            }else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildRedPacketControl_100"), MessageManager.ShowType.NORMAL);
                Singleton<GuildRedPacketMode>.Instance.UpdateGuildRedPacketState(package);
            }
            Singleton<WaitingView>.Instance.CloseView();
        }
        private void Fun_113_4(INetData receiveData)
        {
            PayRedPacketNewMsg_113_4 package = new PayRedPacketNewMsg_113_4();
            package.read(receiveData.GetMemoryStream());
            Singleton<GuildRedPacketMode>.Instance.UpdateGuildNewRedPacketState(package);
            Singleton<WaitingView>.Instance.CloseView();
        }

        private void Fun_113_5(INetData receiveData)
        {
            PayRedPacketPacketDetailMsg_113_5 package = new PayRedPacketPacketDetailMsg_113_5();
            package.read(receiveData.GetMemoryStream());
            // Failed detail replies never reach UpdateGuildRedPacketInfo, so listeners see only
            // successful details.
            if(package.code != 0)
            {
                ErrorCodeManager.ShowError(package.code);
            }else
            {
                Singleton<GuildRedPacketMode>.Instance.UpdateGuildRedPacketInfo(package);
            }
            Singleton<WaitingView>.Instance.CloseView();
        }

        private void Fun_113_6(INetData receiveData)
        {
            PayRedPacketShowRoleLuckMsg_113_6 package = new PayRedPacketShowRoleLuckMsg_113_6();
            package.read(receiveData.GetMemoryStream());
            // The mode sorts this page and merges it into its stored list before raising the
            // event.
            Singleton<GuildRedPacketMode>.Instance.UpdateGuildRedPacketLuckList(package);
            Singleton<WaitingView>.Instance.CloseView();
        }

        private void Fun_113_7(INetData receiveData)
        {
            PayRedPacketSendInfoMsg_113_7 package = new PayRedPacketSendInfoMsg_113_7();
            package.read(receiveData.GetMemoryStream());
            // The mode splits on channel: channel 1 is forwarded as an event, and other channels
            // are merged into its stored history.
            Singleton<GuildRedPacketMode>.Instance.UpdateGuildRedPacketMySendInfo(package);
            Singleton<WaitingView>.Instance.CloseView();
        }

        private void Fun_113_8(INetData receiveData)
        {
            PayRedPacketGrabMsg_113_8 package = new PayRedPacketGrabMsg_113_8();
            package.read(receiveData.GetMemoryStream());
            if (package.code != 0)
            {
                // Code 5406 is passed over with no message; every other non-zero code is shown. A
                // successful grab forwards nothing to GuildRedPacketMode, and WaitingView closes
                // on every path.
                if (package.code == 5406)
                {
                }else
                {
                    ErrorCodeManager.ShowError(package.code);
                }
                Singleton<WaitingView>.Instance.CloseView();
            }else
            {
                Singleton<WaitingView>.Instance.CloseView();
            }
        }

        private void Fun_113_9(INetData receiveData)
        {
            PayRedPacketDeleteNewMsg_113_9 package = new PayRedPacketDeleteNewMsg_113_9();
            package.read(receiveData.GetMemoryStream());
        }
    }
}
