/*
 * Holds a role id with its private chat records, each carrying time, text, sound length, sender
 * side, read flag and bubble.
 */
using System.Collections.Generic;

namespace Com.Game.Module.Chat
{
    public class PrivChatVo
    {
        public ulong roleId;
        public List<PrivChatRecord> contentList = new List<PrivChatRecord>();
    }

    public class PrivChatRecord
    {
        public int time;
        public byte soundLen;
        public string content;
        public bool isSelf;
        public bool isRead;
        public uint bubble;
    }
}
