using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Friend;
using PCustomDataType;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// Private conversations, one PrivChatVo per partner, and the recent strangers talked to.
    /// Code 100 means one line was added to the conversation with PrivChatEventRoleId, 101 that
    /// the whole conversation changed, UPDATA_STANGER that the stranger list changed.
    /// </summary>
    public class PrivateChatMode : BaseMode<PrivateChatMode>
    {
        public readonly int UPDATA_ADD_MSG = 100;
        public readonly int UPDATA_ALL_MSG = 101;
        public readonly int UPDATA_STANGER = 102;

        /// <summary>
        /// 陌生人(最近联系人)
        /// </summary>
        public List<PRelationInfo> StrangerList = new List<PRelationInfo>();

        /// <summary>
        /// The partner whose conversation is open in the friend view, 0 for none. Lines from that
        /// partner arrive already read.
        /// </summary>
        public ulong PrivChatOpenViewRoleId;

        /// <summary>
        /// The partner of the last change raised.
        /// </summary>
        public ulong PrivChatEventRoleId;

        private List<PrivChatVo> privChatList = new List<PrivChatVo>();
        private bool logDirty;

        public bool haveUnReadMsg
        {
            get { return haveUnReadFriendMsg || haveUnReadStrangerdMsg; }
        }

        public bool haveUnReadFriendMsg
        {
            get
            {
                foreach (PrivChatVo chat in privChatList)
                {
                    if (Singleton<FriendMode>.Instance.findFriend(chat.roleId) != null && HasUnRead(chat))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool haveUnReadStrangerdMsg
        {
            get
            {
                foreach (PrivChatVo chat in privChatList)
                {
                    if (Singleton<FriendMode>.Instance.findFriend(chat.roleId) == null && HasUnRead(chat))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private bool HasUnRead(PrivChatVo chat)
        {
            foreach (PrivChatRecord record in chat.contentList)
            {
                if (!record.isRead)
                {
                    return true;
                }
            }
            return false;
        }

        public bool checkMsgUnRead(ulong roleId)
        {
            PrivChatVo chat = findPrivChat(roleId);
            return chat != null && HasUnRead(chat);
        }

        public void markMsgRead(PrivChatVo chat)
        {
            foreach (PrivChatRecord record in chat.contentList)
            {
                record.isRead = true;
            }
        }

        public PrivChatVo findPrivChat(ulong roleId)
        {
            return privChatList.Find(o => o.roleId == roleId);
        }

        public PRelationInfo findStranger(ulong roleId)
        {
            return StrangerList.Find(o => o.roleId == roleId);
        }

        /// <summary>
        /// Adds the role to the end of the strangers unless it is there already.
        /// </summary>
        public void AddStranger(TalkVo vo)
        {
            if (findStranger(vo.roleId) != null)
            {
                return;
            }
            StrangerList.Add(ToRelation(vo));
            DataUpdate(UPDATA_STANGER);
        }

        /// <summary>
        /// Moves a stranger to the top of the list (the last one talked to), adding it when
        /// missing. Friends are left alone.
        /// </summary>
        public void AddStrangerSort(TalkVo vo)
        {
            if (Singleton<FriendMode>.Instance.findFriend(vo.roleId) != null)
            {
                return;
            }
            PRelationInfo info = findStranger(vo.roleId);
            if (info != null)
            {
                StrangerList.Remove(info);
            }
            else
            {
                info = ToRelation(vo);
            }
            StrangerList.Insert(0, info);
        }

        private PRelationInfo ToRelation(TalkVo vo)
        {
            PRelationInfo info = new PRelationInfo();
            info.roleId = (uint)vo.roleId;
            info.name = vo.name;
            info.job = vo.job;
            info.lvl = vo.lvl;
            info.isOnline = vo.isOnline ? 1u : 0u;
            info.vip = vo.vip;
            info.intimate = vo.intimate;
            info.fightpoint = (uint)vo.fightpoint;
            info.customIcon = vo.customIcon;
            info.turnLvl = vo.returnLvl;
            info.sex = vo.sex;
            return info;
        }

        /// <summary>
        /// Online first, then those with unread lines, then higher intimacy, then higher level.
        /// </summary>
        public int FriendSortFunc(PRelationInfo a, PRelationInfo b)
        {
            if ((a.isOnline > 0) != (b.isOnline > 0))
            {
                return a.isOnline > 0 ? -1 : 1;
            }
            bool unReadA = checkMsgUnRead(a.roleId);
            bool unReadB = checkMsgUnRead(b.roleId);
            if (unReadA != unReadB)
            {
                return unReadA ? -1 : 1;
            }
            if (a.intimate != b.intimate)
            {
                return b.intimate.CompareTo(a.intimate);
            }
            return b.lvl.CompareTo(a.lvl);
        }

        /// <summary>
        /// Stores one line of the conversation with partnerId and raises code 100. A line from
        /// someone who is not a friend makes them a stranger (recent contact).
        /// </summary>
        public void AddPrivMsg(ulong partnerId, TalkVo partner, PrivChatRecord record)
        {
            PrivChatVo chat = findPrivChat(partnerId);
            if (chat == null)
            {
                chat = new PrivChatVo();
                chat.roleId = partnerId;
                privChatList.Add(chat);
            }
            record.isRead = record.isSelf || partnerId == PrivChatOpenViewRoleId;
            chat.contentList.Add(record);
            logDirty = true;
            if (partner != null && Singleton<FriendMode>.Instance.findFriend(partnerId) == null)
            {
                AddStrangerSort(partner);
            }
            PrivChatEventRoleId = partnerId;
            DataUpdate(UPDATA_ADD_MSG);
        }

        /// <summary>
        /// Writes the conversations to the chat log file when a line came in since the last
        /// write, or always when force is set.
        /// </summary>
        public void CheckWriteChatLog(bool force = false)
        {
            if (!logDirty && !force)
            {
                return;
            }
            logDirty = false;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (PrivChatVo chat in privChatList)
            {
                foreach (PrivChatRecord record in chat.contentList)
                {
                    sb.Append(chat.roleId).Append('\t').Append(record.time).Append('\t')
                        .Append(record.isSelf ? 1 : 0).Append('\t').Append(record.content).Append('\n');
                }
            }
            string path = System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "chatlog.txt");
            System.IO.File.WriteAllText(path, sb.ToString());
        }

        public override void Clear()
        {
            base.Clear();
            StrangerList.Clear();
            privChatList.Clear();
            PrivChatOpenViewRoleId = 0;
            PrivChatEventRoleId = 0;
            logDirty = false;
        }
    }
}
