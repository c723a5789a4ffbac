namespace Com.Game.Module.Chat
{
    /// <summary>
    /// One chat line as the views show it. ChatVoFactory hands out the id and the time; the rest is
    /// copied from the received message. senderId 1 is the system.
    /// </summary>
    public class ChatVo
    {
        public uint id;
        public int time;
        /// <summary>
        /// A ChatType value.
        /// </summary>
        public byte chatType;
        public ulong senderId;
        public string senderName = string.Empty;
        public byte senderSex;
        public byte senderJob;
        public ushort senderLvl;
        public byte senderVip;
        public string senderCustomIcon = string.Empty;
        public byte turnLvl;
        public string content = string.Empty;
        public string soundId = string.Empty;
        public byte soundLen;
        public uint bubble;
        /// <summary>
        /// Fight-point title packed as level*10+grade, 0 for none.
        /// </summary>
        public uint title;
        public byte camp;
        /// <summary>
        /// Dice roll, 0 when the line is no roll.
        /// </summary>
        public uint roll;
        /// <summary>
        /// A team-recruit line: teamId and mapId are the team to join.
        /// </summary>
        public bool IsTeamMsg;
        public uint teamId;
        public uint mapId;
    }
}
