using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// The chat lines of every channel (the newest MAX_MSG_COUNT each), the block list and the
    /// emoticon tables. A new line raises UPDATE_MAIN_CHAT_CONTENT with smallChatVo set to it.
    /// </summary>
    public class ChatMode : BaseMode<ChatMode>
    {
        /// <summary>
        /// Why the role info of requestChatRoleInfo was asked for. Every kind opens a private
        /// chat with that role when the info arrives.
        /// </summary>
        public enum ChatRequestInfoType
        {
            FRIEND = 1,
            OTHER_PERSON = 2
        }

        /// <summary>
        /// A fight-point title tag in a line, e.g. [title=53] (level 5, grade 3).
        /// </summary>
        public const string TITLE_REGEX = @"\[title=(\d+)\]";

        public const int MAX_MSG_COUNT = 50;

        public readonly int UPDATE_MAIN_CHAT_CONTENT = 1;
        public readonly int UPDATE_BLOCK_LIST = 2;
        public readonly int UPDATE_PRAISE = 3;
        public readonly int UPDATE_PRAISE2 = 4;
        public readonly int UPDATE_CHAT_ROLE_INFO = 5;

        /// <summary>
        /// The last line added.
        /// </summary>
        public ChatVo smallChatVo;

        /// <summary>
        /// Emoticon codes known to the emoticon menu (e.g. "001").
        /// </summary>
        public Dictionary<string, bool> emoDic = new Dictionary<string, bool>();

        /// <summary>
        /// Frame count of each animated emoticon, by the first five characters of its sprites.
        /// </summary>
        public Dictionary<string, int> emotionFrameDic = new Dictionary<string, int>();

        /// <summary>
        /// Start time (seconds of the day) of the robber event that the system announced.
        /// </summary>
        public int RobberStartTime;

        /// <summary>
        /// The kind given to the last requestChatRoleInfo.
        /// </summary>
        public int requestInfoType;

        private Dictionary<byte, List<ChatVo>> chatLists = new Dictionary<byte, List<ChatVo>>();
        private Dictionary<ulong, string> blockDic = new Dictionary<ulong, string>();

        /// <summary>
        /// Asks the server for a role's basic info (10-10); the reply opens a private chat with it.
        /// </summary>
        public void requestChatRoleInfo(ulong roleId, int type)
        {
            requestInfoType = type;
            MemoryStream stream = Module_10.write_10_10(roleId);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Posts a line to a public channel (10-1). Empty text is not sent.
        /// </summary>
        public void SendPublicMsg(byte chatType, string content)
        {
            SendPublicMsg(chatType, content, string.Empty, 0);
        }

        public void SendPublicMsg(byte chatType, string content, string soundId, byte soundLen)
        {
            if (string.IsNullOrEmpty(content) && soundLen == 0)
            {
                return;
            }
            MemoryStream stream = Module_10.write_10_1(chatType, content, soundId, soundLen, new List<PChatGoods>());
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Sends a private line (10-2).
        /// </summary>
        public void SendPrivateMsg(ulong roleId, string content, string soundId, byte soundLen)
        {
            MemoryStream stream = Module_10.write_10_2(roleId, content, soundId, soundLen, new List<PChatGoods>());
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Adds a line to its channel. Lines from blocked players are dropped.
        /// </summary>
        public void AddMsg(ulong roleId, string senderName, byte turnLvl, byte sex, byte job, uint lvl, uint vip, string content, uint chatType, uint bubble, string customIcon, bool isTeamMsg, uint teamId, uint mapId)
        {
            ChatVo vo = ChatVoFactory.GetChatVo();
            vo.senderId = roleId;
            vo.senderName = senderName ?? string.Empty;
            vo.turnLvl = turnLvl;
            vo.senderSex = sex;
            vo.senderJob = job;
            vo.senderLvl = (ushort)lvl;
            vo.senderVip = (byte)vip;
            vo.content = content ?? string.Empty;
            vo.chatType = (byte)chatType;
            vo.bubble = bubble;
            vo.senderCustomIcon = customIcon ?? string.Empty;
            vo.IsTeamMsg = isTeamMsg;
            vo.teamId = teamId;
            vo.mapId = mapId;
            AddMsg(vo);
        }

        public void AddMsg(ChatVo vo)
        {
            if (blockDic.ContainsKey(vo.senderId))
            {
                return;
            }
            List<ChatVo> list = GetChatList((ChatType)vo.chatType);
            list.Add(vo);
            if (list.Count > MAX_MSG_COUNT)
            {
                list.RemoveAt(0);
            }
            if (vo.chatType == (byte)ChatType.Laba)
            {
                // A horn line also scrolls across the main view's horn panel.
                LabaView.INSTANCE.AddLabaMsg(vo);
            }
            smallChatVo = vo;
            DataUpdate(UPDATE_MAIN_CHAT_CONTENT);
        }

        /// <summary>
        /// The lines of one channel, oldest first. The list is kept and filled by the mode.
        /// </summary>
        public List<ChatVo> GetChatList(ChatType type)
        {
            List<ChatVo> list;
            if (!chatLists.TryGetValue((byte)type, out list))
            {
                list = new List<ChatVo>();
                chatLists[(byte)type] = list;
            }
            return list;
        }

        /// <summary>
        /// The channel tag text and its badge sprite; the tag is the whole mark, so the badge is
        /// "" (none).
        /// </summary>
        public string[] GetChannalLangue(bool isSystem, ChatType type)
        {
            string key = isSystem ? "ChatMode_System" : "ChatMode_" + (int)type;
            return new string[] { LanguageManager.GetWord(key), string.Empty };
        }

        /// <summary>
        /// Text offset of a chat bubble. No bubble has an offset in the game's data, so this is
        /// always null (the default bubble).
        /// </summary>
        public uint[] GetBubbleData(uint bubble)
        {
            return null;
        }

        public bool isMutiline(UILabel label)
        {
            return label.processedText != null && label.processedText.Contains("\n");
        }

        /// <summary>
        /// Shows the voice clip part of a line: the "sound" child is active only for a clip and
        /// sits after the first width pixels of text.
        /// </summary>
        public void setSountItem(GameObject item, ChatVo vo, float width, bool isMe)
        {
            GameObject sound = NGUITools.FindChild(item, "sound");
            if (sound == null)
            {
                return;
            }
            sound.SetActive(vo.soundLen > 0);
            if (vo.soundLen > 0)
            {
                UILabel len = NGUITools.FindInChild<UILabel>(sound, "label");
                if (len != null)
                {
                    len.text = vo.soundLen + "''";
                }
                Vector3 pos = sound.transform.localPosition;
                sound.transform.localPosition = new Vector3(isMe ? -width : width, pos.y, pos.z);
            }
        }

        /// <summary>
        /// Fills one line of the private chat: its text, and the voice part when it has a clip.
        /// </summary>
        public void setChatPrivateItem(GameObject item, PrivChatRecord record)
        {
            UILabel content = NGUITools.FindInChild<UILabel>(item, "content");
            if (content != null)
            {
                content.text = record.content;
            }
            GameObject sound = NGUITools.FindChild(item, "sound");
            if (sound != null)
            {
                sound.SetActive(record.soundLen > 0);
            }
        }

        public string FindBlockListById(ulong roleId)
        {
            string name;
            return blockDic.TryGetValue(roleId, out name) ? name : null;
        }

        /// <summary>
        /// Blocks a player (10-36): their lines are no longer shown.
        /// </summary>
        public void SendBlockPlayer(ulong roleId, string name, bool showTip)
        {
            MemoryStream stream = Module_10.write_10_36(roleId, name);
            AppNet.gameNet.send(stream);
            blockDic[roleId] = name;
            if (showTip)
            {
                MessageManager.Show(LanguageManager.GetWord("ChatMode_Block"));
            }
            DataUpdate(UPDATE_BLOCK_LIST);
        }

        /// <summary>
        /// Unblocks a player (10-37).
        /// </summary>
        public void SendRemoveBlockPlayer(ulong roleId, bool showTip)
        {
            MemoryStream stream = Module_10.write_10_37(roleId);
            AppNet.gameNet.send(stream);
            blockDic.Remove(roleId);
            if (showTip)
            {
                MessageManager.Show(LanguageManager.GetWord("ChatMode_RemoveBlock"));
            }
            DataUpdate(UPDATE_BLOCK_LIST);
        }

        /// <summary>
        /// Reports a player. The protocol has no report request, so the report is only
        /// acknowledged to the player.
        /// </summary>
        public void SendReportPlayer(ulong roleId, string name)
        {
            MessageManager.Show(string.Format(LanguageManager.GetWord("ChatMode_Report"), name));
        }

        /// <summary>
        /// Whether other players can be looked at: only while linked to the server; tells the
        /// player when not.
        /// </summary>
        public bool CheckCanInteractive(bool showTip)
        {
            if (AppNet.main != null && AppNet.main.connected)
            {
                return true;
            }
            if (showTip)
            {
                MessageManager.Show(LanguageManager.GetWord("ChatMode_Offline"));
            }
            return false;
        }

        /// <summary>
        /// The role info asked for by requestChatRoleInfo arrived: raised with the message as
        /// UPDATE_CHAT_ROLE_INFO, on which the private chat with that role opens.
        /// </summary>
        public void SetChatRoleInfo(ChatBasicInfoReqMsg_10_10 msg)
        {
            DataUpdateWithParam(UPDATE_CHAT_ROLE_INFO, msg);
        }

        /// <summary>
        /// Marks an equipment praise: data[0] is the praise kind (1 equipment), data[1] the item.
        /// </summary>
        public void Praise(byte type, uint goodsId, bool confirmed)
        {
            DataUpdateWithParam(confirmed ? UPDATE_PRAISE : UPDATE_PRAISE2, new uint[] { type, goodsId });
        }

        public override void Clear()
        {
            base.Clear();
            chatLists.Clear();
            blockDic.Clear();
            smallChatVo = null;
        }
    }
}
