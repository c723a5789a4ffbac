/*
 * Builds TalkVo records that describe another player from five kinds of source message: friend
 * entry, friend application, chat message, nearby player and looked-up player. Each constructor
 * copies the shared fields and sets dataType. Every constructor except the application one looks
 * the role up in FriendMode's friend and application lists at construction time, so dataType
 * reflects those lists as they stand at that moment and is not refreshed afterwards.
 */
using PCustomDataType;
using Com.Game.Module.Chat;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.Friend
{
    /// <summary>
    /// 条目信息
    /// </summary>
    public class ItemInfo
    {
        public bool isSearching = false;
        /// <summary>
        /// 添加发言对象的界面打开后，toggle的当前选中按钮
        /// </summary>
        public byte currentToggle;
        /// <summary>
        /// 条目说话对象信息
        /// </summary>
        public TalkVo taskVo;
    }

    /// <summary>
    /// 对话数据
    /// </summary>
    public class TalkVo
    {
        /// <summary>
        /// 关系类型
        /// </summary>
        public byte dataType;
        /// <summary>
        /// 角色Id，目前就这个唯一ID就够了
        /// </summary>
        public ulong roleId;
        /// <summary>
        /// 玩家名
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// 主角职业
        /// </summary>
        public byte job;
        /// <summary>
        /// 主角等级
        /// </summary>
        public ushort lvl;

        /// <summary>
        /// 自定义头像
        /// </summary>
        public string customIcon = string.Empty;
        /// <summary>
        /// 是否在线
        /// </summary>
        public bool isOnline;
        /// <summary>
        /// VIP等级
        /// </summary>
        public byte vip;
        /// <summary>
        /// 亲密度
        /// </summary>
        public uint intimate;
        /// <summary>
        /// 战斗力
        /// </summary>
        public ulong fightpoint;

        /// <summary>
        /// Copied from the source's turnLvl; the PRelationNear constructor leaves it at 0.
        /// </summary>
        public byte returnLvl;

        /// <summary>
        /// Set only by the PRelationInfo constructor; every other constructor leaves it 0.
        /// </summary>
        public byte vigourStatus;
        /// <summary>
        /// Defaults to 1 and keeps that value when built from PRelationNear, which copies no sex.
        /// </summary>
        public byte sex = 1;

        /// <summary>
        /// dataType is 1 when findFriend finds the role, 2 when only findApplyList does, and 3
        /// otherwise. The friend check runs first, so a role found in both lists gets 1.
        /// </summary>
        public TalkVo(PRelationInfo data)
        {
            PRelationInfo friendInfo = Singleton<FriendMode>.Instance.findFriend(data.roleId);
            if (friendInfo != null)
            {
                dataType = 1;
            }
            else if (Singleton<FriendMode>.Instance.findApplyList(data.roleId) != null)
            {
                dataType = 2;
            }
            else
            {
                dataType = 3;
            }
            this.roleId = data.roleId;
            this.name = data.name;
            this.job = data.job;
            this.lvl = data.lvl;
            // Any non-zero isOnline counts as online; e.g. 0 gives false, while 1 or 2 give true.
            this.isOnline = (data.isOnline == 0) ? false : true;
            this.vip = data.vip;
            this.intimate = data.intimate;
            this.fightpoint = data.fightpoint;
            this.customIcon = data.customIcon;
            // If turnLvl exceeds 255, the unchecked cast keeps only its low 8 bits; e.g. 256
            // becomes 0.
            returnLvl = (byte)data.turnLvl;
            this.vigourStatus = data.vigourStatus;
            sex = data.sex;
        }
        /// <summary>
        /// Marks the role as an applicant (dataType 2) without any list lookup, marks it online and
        /// sets intimacy to 0; vigourStatus stays 0.
        /// </summary>
        public TalkVo(PRelationApply data)
        {
            this.dataType = 2;
            this.roleId = data.roleId;
            this.name = data.name;
            this.job = data.job;
            this.lvl = data.lvl;
            this.isOnline = true;
            this.vip = data.vip;
            this.intimate = 0;
            this.fightpoint = data.fightpoint;
            this.customIcon = data.customIcon;
            returnLvl = (byte)data.turnLvl;
            sex = data.sex;
        }

        public TalkVo(ChatVo data)
        {
            // The friend entry found here is reused below for intimacy and fighting power, which
            // are taken from it rather than from the chat message; a non-friend gets 0 for both.
            PRelationInfo friendInfo = Singleton<FriendMode>.Instance.findFriend(data.senderId);
            if (friendInfo != null)
            {
                dataType = 1;
            }
            else if (Singleton<FriendMode>.Instance.findApplyList(data.senderId) != null)
            {
                dataType = 2;
            }
            else
            {
                dataType = 3;
            }
            this.roleId = data.senderId;
            this.name = data.senderName;
            this.job = data.senderJob;
            this.lvl = data.senderLvl;
            // Set to online without reading any field of the chat message.
            this.isOnline = true;
            this.vip = data.senderVip;
            this.intimate = (friendInfo==null)?0:friendInfo.intimate;
            this.fightpoint = (friendInfo == null) ? 0 : friendInfo.fightpoint;
            this.customIcon = data.senderCustomIcon;
            returnLvl = data.turnLvl;
            sex = data.senderSex;
        }

        /// <summary>
        /// Takes fighting power from the message but intimacy from the friend entry, which is 0 for
        /// non-friends. returnLvl, vigourStatus and sex keep their defaults.
        /// </summary>
        public TalkVo(PRelationNear data)
        {
            PRelationInfo friendInfo = Singleton<FriendMode>.Instance.findFriend(data.roleId);
            if (friendInfo != null)
            {
                dataType = 1;
            }
            else if (Singleton<FriendMode>.Instance.findApplyList(data.roleId) != null)
            {
                dataType = 2;
            }
            else
            {
                dataType = 3;
            }
            this.roleId = data.roleId;
            this.name = data.name;
            this.job = data.job;
            this.lvl = data.lvl;
            this.isOnline = true;
            this.vip = data.vip;
            this.intimate = (friendInfo == null) ? 0 : friendInfo.intimate;
            this.fightpoint = data.fightpoint;
            this.customIcon = data.customIcon;
        }

        /// <summary>
        /// 查询到的玩家
        /// </summary>
        /// <param name="data"></param>
        public TalkVo(ChatBasicInfoReqMsg_10_10 data)
        {
            // Same classification as the other lookups. Unlike the chat and nearby constructors,
            // the online state below is copied from the reply rather than fixed to true.
            PRelationInfo friendInfo = Singleton<FriendMode>.Instance.findFriend(data.roleId);
            if (friendInfo != null)
            {
                dataType = 1;
            }
            else if (Singleton<FriendMode>.Instance.findApplyList(data.roleId) != null)
            {
                dataType = 2;
            }
            else
            {
                dataType = 3;
            }
            this.roleId = data.roleId;
            this.name = data.roleName;
            this.job = data.roleJob;
            this.lvl = data.roleLvl;
            this.isOnline = data.isOnline;
            this.vip = data.roleVip;
            this.intimate = (friendInfo == null) ? 0 : friendInfo.intimate;
            this.fightpoint = data.fightPoint;
            this.customIcon = data.customIcon;
            returnLvl = (byte)data.turnLvl;
            sex = (byte)data.sex;
        }
    }
}
