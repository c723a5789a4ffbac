using UnityEngine;

namespace com.game.consts
{
    /// <summary>
    /// Build-wide values: the design resolution, the stat and push-setting urls, and which
    /// release (area and channel) this is. The urls and the release come from the start's
    /// settings; an empty url sends nothing, and the defaults are the mainland build with no
    /// channel.
    /// </summary>
    public class GameConst
    {
        public static readonly Vector2 defResolution = new Vector2(1280f, 720f);

        public static string LOAD_STEP_URL = string.Empty;
        public static string GET_PUSH_SETTING_URL = string.Empty;
        public static string SET_PUSH_SETTING_URL = string.Empty;
        public static string TEST_MODE_CHECK_URL = string.Empty;

        /// <summary>
        /// SDK type ids (compared with SDKManager.SDKType) of the English releases.
        /// </summary>
        public const string SDK_OFFICIAL_ENGLISH = "en_official";
        public const string SDK_OFFICIAL_ENGLISH2 = "en_official2";
        public const string SDK_OFFICIAL_ENGLISH3 = "en_official3";
        public const string SDK_OFFICIAL_ENGLISH4 = "en_official4";
        public const string SDK_OFFICIAL_ENGLISH5 = "en_official5";
        public const string SDK_OFFICIAL_ENGLISH_AD = "en_official_ad";
        public const string SDK_APUS_ENG = "en_apus";
        public const string SDK_TCL_ENG = "en_tcl";
        public const string SDK_WELMERIA_ENG = "en_welmeria";

        /// <summary>
        /// Release area: "cn" (simplified Chinese), "tw" (traditional Chinese) or "en".
        /// </summary>
        public static string Area = "cn";

        /// <summary>
        /// Release channel: "yyb", "brate_tw", "idplay_tw", "dalan", "eng_mob", or empty.
        /// </summary>
        public static string Channel = string.Empty;

        /// <summary>
        /// The login screen offers switching account.
        /// </summary>
        public static bool ShowChangeUser = false;

        public static bool IsFantiVer()
        {
            return Area == "tw";
        }

        public static bool IsEnglishVer()
        {
            return Area == "en";
        }

        public static bool IsYingYongBao()
        {
            return Channel == "yyb";
        }

        public static bool IsBrateZoTw()
        {
            return Channel == "brate_tw";
        }

        public static bool IsIdPlayTw()
        {
            return Channel == "idplay_tw";
        }

        public static bool IsDaLan()
        {
            return Channel == "dalan";
        }

        public static bool IsEngMob()
        {
            return Channel == "eng_mob";
        }

        public static bool IsShowChangeUser()
        {
            return ShowChangeUser;
        }

        /// <summary>
        /// Object type the server uses for a display type: monster (400) 1, player (100) 2,
        /// pet (402) 3, robot player (403) 10; anything else 2.
        /// </summary>
        public static int GetObjType(int displayType)
        {
            switch (displayType)
            {
                case 400: return 1;
                case 100: return 2;
                case 402: return 3;
                case 403: return 10;
            }
            return 2;
        }
    }
}
