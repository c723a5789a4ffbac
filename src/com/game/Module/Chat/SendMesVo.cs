/*
 * Bundles one outgoing chat message: channel type, text, private target, bubble and optional
 * recorded sound.
 */
using UnityEngine;

namespace Com.Game.Module.Chat
{
    public class SendMesVo
    {
        public byte sendChatType;
        public string content;
        public string privateChatName;
        public ulong privateChatRoleId;
        public uint bubble;
        public byte[] sound;
        public string soundKey;
        public byte soundLen;
    }
}
