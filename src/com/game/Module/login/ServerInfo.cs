namespace com.game.module.login
{
    /// <summary>
    /// One game server of the server list: where it is and how it is doing.
    /// </summary>
    public class ServerInfo
    {
        public const int SERVER_STATE_CLOSE = 0;
        public const int SERVER_STATE_NORMAL = 1;
        public const int SERVER_STATE_BUSY = 2;
        public const int SERVER_STATE_FULL = 3;
        public const int SERVER_STATE_PREPARE_OPEN = 4;

        public int Id;

        /// <summary>
        /// The number shown to players.
        /// </summary>
        public int ShowId;

        public string Name = string.Empty;
        public string IP = string.Empty;
        public int Port;
        public int State;

        /// <summary>
        /// Why a closed server is closed; may be empty.
        /// </summary>
        public string StateDesc = string.Empty;

        /// <summary>
        /// When a server about to open opens, as text shown to players.
        /// </summary>
        public string OpenTime = string.Empty;

        /// <summary>
        /// The area (tab group) of the server list the server is shown in.
        /// </summary>
        public int Area;

        public bool Recommend;
        public bool IsNew;

        public string ServerStateStr()
        {
            switch (State)
            {
                case SERVER_STATE_CLOSE:
                    return "维护";
                case SERVER_STATE_BUSY:
                    return "繁忙";
                case SERVER_STATE_FULL:
                    return "爆满";
                case SERVER_STATE_PREPARE_OPEN:
                    return "即将开启";
                default:
                    return "流畅";
            }
        }

        /// <summary>
        /// The state light: grey closed, green normal, yellow busy, red full.
        /// </summary>
        public string GetRunStateSpName()
        {
            switch (State)
            {
                case SERVER_STATE_CLOSE:
                case SERVER_STATE_PREPARE_OPEN:
                    return "server_state_grey";
                case SERVER_STATE_BUSY:
                    return "server_state_yellow";
                case SERVER_STATE_FULL:
                    return "server_state_red";
                default:
                    return "server_state_green";
            }
        }

        /// <summary>
        /// The corner flag: new, recommended or none.
        /// </summary>
        public string GetServerOtherStateSpName()
        {
            if (IsNew)
            {
                return "server_flag_new";
            }
            return Recommend ? "server_flag_recommend" : string.Empty;
        }
    }
}
