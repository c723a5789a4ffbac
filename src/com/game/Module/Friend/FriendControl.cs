/*
 * Registers the module-7 reply handlers and a ChatMode listener in NetListener, and sends every
 * module-7 request through one Send helper. Each reply is decoded and handed to FriendMode, the
 * only place friend data is kept; this class holds no state of its own. Replies that carry a code
 * show the error through ErrorCodeManager and stop when it is not 0, leaving FriendMode untouched.
 * List replies (7_1, 7_6, 7_7, 7_8) carry no code and are passed on as read.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Com.Game.Module.Chat;
using Proto;

namespace Com.Game.Module.Friend
{
    /// <summary>
    /// Friend commands (module 7): lists, requests and answers, delete, search, nearby players,
    /// revenge list and stamina between friends. It also opens the private chat that
    /// ChatMode.requestChatRoleInfo asked for.
    /// </summary>
    public class FriendControl : BaseControl<FriendControl>
    {
        protected override void NetListener()
        {
            // Ids are 7 * 256 plus the message number: 1793 is 7_1 and 1816 is 7_24.
            AppNet.main.addCMD(1793, Fun_7_1);//7-1
            AppNet.main.addCMD(1794, Fun_7_2);//7-2
            AppNet.main.addCMD(1795, Fun_7_3);//7-3
            AppNet.main.addCMD(1796, Fun_7_4);//7-4
            AppNet.main.addCMD(1797, Fun_7_5);//7-5
            AppNet.main.addCMD(1798, Fun_7_6);//7-6
            AppNet.main.addCMD(1799, Fun_7_7);//7-7
            AppNet.main.addCMD(1800, Fun_7_8);//7-8
            AppNet.main.addCMD(1801, Fun_7_9);//7-9
            AppNet.main.addCMD(1816, Fun_7_24);//7-24
            // A ChatMode update with UPDATE_CHAT_ROLE_INFO then reaches ChatDataUpdated, which
            // treats its param as the 10_10 role info.
            Singleton<ChatMode>.Instance.dataUpdatedWithParam += ChatDataUpdated;
        }

        /// <summary>
        /// The role info asked for before a private chat arrived: the friend view opens on the
        /// conversation with that role.
        /// </summary>
        private void ChatDataUpdated(object sender, int code, object param)
        {
            if (code == Singleton<ChatMode>.Instance.UPDATE_CHAT_ROLE_INFO)
            {
                Singleton<FriendView>.Instance.OpenView((ChatBasicInfoReqMsg_10_10)param);
            }
        }

        private void Send(MemoryStream stream)
        {
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Asks for my friends, black list and friend requests.
        /// </summary>
        public void SendRequestForFriendInfo()
        {
            // Two messages go out, and their replies come back separately through Fun_7_1 and
            // Fun_7_7.
            Send(Module_7.write_7_1());
            Send(Module_7.write_7_7());
        }

        public void SendFriendAskInfo(ulong roleId)
        {
            Send(Module_7.write_7_2(roleId));
        }

        public void ReplyFriendAskInfo(ulong roleId, bool agree)
        {
            // On code 0, Fun_7_3 removes the request from FriendMode, whether it was agreed to or
            // not.
            Send(Module_7.write_7_3(roleId, agree));
        }

        public void SendDeleteFriendInfo(ulong roleId)
        {
            Send(Module_7.write_7_4(roleId));
        }

        public void SendRequestForSearchRole(string name)
        {
            // Searches by name; Fun_7_5 stores the result only on code 0.
            Send(Module_7.write_7_5(name));
        }

        public void SendRequestForNearByInfo()
        {
            Send(Module_7.write_7_6());
        }

        public void RequestRevengeInfo()
        {
            // The list comes back through Fun_7_8; a removal through RequestDeleteRevenge is
            // applied in FriendMode only when Fun_7_9 gets code 0.
            Send(Module_7.write_7_8());
        }

        public void RequestDeleteRevenge(ulong roleId)
        {
            Send(Module_7.write_7_9(roleId));
        }

        /// <summary>
        /// type 1 claims the stamina a friend gave, type 2 gives stamina; roleId 0 means every friend.
        /// </summary>
        public void Request_7_24(ulong roleId, byte type)
        {
            Send(Module_7.write_7_24(roleId, type));
        }

        //好友与黑名单
        private void Fun_7_1(INetData data)
        {
            RelationFriendListMsg_7_1 msg = new RelationFriendListMsg_7_1();
            msg.read(data.GetMemoryStream());
            Singleton<FriendMode>.Instance.SetFriends(msg.friends, msg.blacks);
        }

        //申请加好友
        private void Fun_7_2(INetData data)
        {
            RelationAskMsg_7_2 msg = new RelationAskMsg_7_2();
            msg.read(data.GetMemoryStream());
            // A non-zero code shows the error and stops. Success only shows a notice and stores
            // nothing.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("FriendControl_Ask"));
        }

        //回复好友申请
        private void Fun_7_3(INetData data)
        {
            RelationReplyMsg_7_3 msg = new RelationReplyMsg_7_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<FriendMode>.Instance.RemoveApply(msg.roleId);
        }

        //删除好友
        private void Fun_7_4(INetData data)
        {
            RelationDeleteMsg_7_4 msg = new RelationDeleteMsg_7_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // FriendMode drops the friend only when the reply's code is 0.
            Singleton<FriendMode>.Instance.RemoveFriend(msg.roleId);
        }

        //查找
        private void Fun_7_5(INetData data)
        {
            RelationSearchMsg_7_5 msg = new RelationSearchMsg_7_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // A failed search leaves the previous result in FriendMode.
            Singleton<FriendMode>.Instance.SetSearchResult(msg.list);
        }

        //附近的人
        private void Fun_7_6(INetData data)
        {
            RelationNearMsg_7_6 msg = new RelationNearMsg_7_6();
            msg.read(data.GetMemoryStream());
            // The nearby, apply and revenge lists have no code and are handed over as read.
            Singleton<FriendMode>.Instance.SetNearList(msg.list);
        }

        //好友申请列表
        private void Fun_7_7(INetData data)
        {
            RelationApplyListMsg_7_7 msg = new RelationApplyListMsg_7_7();
            msg.read(data.GetMemoryStream());
            Singleton<FriendMode>.Instance.SetApplyList(msg.list);
        }

        //仇人列表
        private void Fun_7_8(INetData data)
        {
            RelationEnemyListMsg_7_8 msg = new RelationEnemyListMsg_7_8();
            msg.read(data.GetMemoryStream());
            Singleton<FriendMode>.Instance.SetRevengeList(msg.list);
        }

        //删除仇人
        private void Fun_7_9(INetData data)
        {
            RelationEnemyDeleteMsg_7_9 msg = new RelationEnemyDeleteMsg_7_9();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<FriendMode>.Instance.RemoveRevenge(msg.roleId);
        }

        //精力
        private void Fun_7_24(INetData data)
        {
            RelationVigourMsg_7_24 msg = new RelationVigourMsg_7_24();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The type is passed on as it came back: 1 for a claim, 2 for a gift.
            Singleton<FriendMode>.Instance.UpdateVigour(msg.roleId, msg.type);
        }
    }
}
