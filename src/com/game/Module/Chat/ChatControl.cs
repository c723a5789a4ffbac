using com.game;
using com.game.consts;
using com.game.module.test;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.Friend;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// Chat commands: public lines (10-1), private lines (10-2) and the role info asked for before
    /// a private chat (10-10).
    /// </summary>
    public class ChatControl : BaseControl<ChatControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD(2561, Fun_10_1);//10-1
            AppNet.main.addCMD(2562, Fun_10_2);//10-2
            AppNet.main.addCMD(2570, Fun_10_10);//10-10
        }

        //公共频道聊天
        private void Fun_10_1(INetData data)
        {
            ChatContentMsg_10_1 msg = new ChatContentMsg_10_1();
            msg.read(data.GetMemoryStream());
            ChatVo vo = ChatVoFactory.GetChatVo();
            vo.chatType = msg.chatType;
            vo.senderId = msg.senderId;
            vo.senderName = msg.senderName;
            vo.senderSex = msg.senderSex;
            vo.senderJob = msg.senderJob;
            vo.senderLvl = msg.senderLvl;
            vo.senderVip = msg.senderVip;
            vo.senderCustomIcon = msg.senderCustomIcon;
            vo.turnLvl = msg.turnLvl;
            vo.title = msg.title;
            vo.camp = msg.camp;
            vo.bubble = msg.bubble;
            vo.content = msg.content;
            vo.soundId = msg.soundId;
            vo.soundLen = msg.soundLen;
            vo.roll = msg.roll;
            Singleton<ChatMode>.Instance.AddMsg(vo);
        }

        //私聊
        private void Fun_10_2(INetData data)
        {
            ChatPrivateMsg_10_2 msg = new ChatPrivateMsg_10_2();
            msg.read(data.GetMemoryStream());
            PrivChatRecord record = new PrivChatRecord();
            record.time = (int)msg.time;
            record.content = msg.content;
            record.soundLen = msg.soundLen;
            record.bubble = msg.bubble;
            record.isSelf = msg.isSelf;
            ChatVo vo = new ChatVo();
            vo.senderId = msg.roleId;
            vo.senderName = msg.name;
            vo.senderSex = msg.sex;
            vo.senderJob = msg.job;
            vo.senderLvl = msg.lvl;
            vo.senderVip = msg.vip;
            vo.senderCustomIcon = msg.customIcon;
            vo.turnLvl = msg.turnLvl;
            Singleton<PrivateChatMode>.Instance.AddPrivMsg(msg.roleId, new TalkVo(vo), record);
        }

        //聊天对象信息, 打开私聊
        private void Fun_10_10(INetData data)
        {
            ChatBasicInfoReqMsg_10_10 msg = new ChatBasicInfoReqMsg_10_10();
            msg.read(data.GetMemoryStream());
            Singleton<ChatMode>.Instance.SetChatRoleInfo(msg);
        }

        /// <summary>
        /// Opens the full chat; isLaba opens it on the horn (broadcast) input.
        /// </summary>
        public void OpenChatUI(bool isLaba)
        {
            if (isLaba)
            {
                Singleton<ChatView>.Instance.OpenLabaChatView();
            }
            else
            {
                Singleton<ChatView>.Instance.OpenView();
            }
        }

        /// <summary>
        /// Praises a player's item (type 1 equipment). The protocol has no praise request, so the
        /// praise is shown locally as the stored count + 1.
        /// </summary>
        public void ReqParise(ulong roleId, byte type, uint goodsId)
        {
            Singleton<ChatMode>.Instance.Praise(type, goodsId, false);
        }

        /// <summary>
        /// Shows one of my equipment items in a channel as a link others can open.
        /// </summary>
        public void ReqShowEquip(uint goodsId, ChatType type)
        {
            PGoods goods = GoodsConst.GetEquipPGoodsInfoById(goodsId);
            if (goods == null)
            {
                return;
            }
            string content = GoodsConst.GetEquipLinkName(goods.goodsId, MeVo.instance.Id, goodsId);
            Singleton<ChatMode>.Instance.SendPublicMsg((byte)type, content);
        }
    }
}
