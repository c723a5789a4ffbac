using System.Collections.Generic;
using com.game.utils;

namespace com.game
{
    /// <summary>
    /// The switches of this build and server: which functions and displays are closed, the
    /// review (版署) build, the function mode and the pay modes. Everything is open and normal
    /// until the start or the server says otherwise.
    /// </summary>
    public class GameConfig
    {
        /// <summary>
        /// The review build: functions listed as closed for review are hidden.
        /// </summary>
        public static bool IS_BANSHU = false;

        public static FUNCTION_MODE FuncMode = FUNCTION_MODE.NORMAL;

        /// <summary>
        /// Pay mode shown on the main pay button (1000 is the plain mode).
        /// </summary>
        public static int Money_Pay_MODE = 1000;

        public static GOOGLE_PAY_MODE G_PAY_MODE = GOOGLE_PAY_MODE.NORMAL;

        public static bool SandboxPayMode = false;

        public static bool QQInviteFriend = false;

        /// <summary>
        /// Function ids (SysGuideLimitVo ids) closed in this build or by the server.
        /// </summary>
        public static readonly List<int> ClosedFuncs = new List<int>();

        /// <summary>
        /// Closed display ids by kind (titles, wings).
        /// </summary>
        public static readonly Dictionary<DisplayCloseType, List<uint>> ClosedDisplays = new Dictionary<DisplayCloseType, List<uint>>();

        public static bool isFuncOpen(long funcId)
        {
            return !ClosedFuncs.Contains((int)funcId);
        }

        public static bool IsDisplayClose(uint id, DisplayCloseType type)
        {
            List<uint> list;
            return ClosedDisplays.TryGetValue(type, out list) && list.Contains(id);
        }
    }

    public enum FUNCTION_MODE
    {
        NORMAL = 0,
        /// <summary>
        /// The build under the Taiwan review: pay items that are checked are hidden.
        /// </summary>
        TW_CHECK = 1,
    }

    public enum GOOGLE_PAY_MODE
    {
        NORMAL = 0,
        /// <summary>
        /// Google pay and another pay, each on its own button.
        /// </summary>
        Contain_Other = 1,
        ONLY_OTHER = 2,
    }
}
