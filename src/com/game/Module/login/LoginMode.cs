using com.game.module.test;
using PCustomDataType;
using Proto;

namespace com.game.module.login
{
    /// <summary>
    /// The login's data: the account and the server chosen on the login screen, the roles the
    /// server returned for them, and what the server told about itself (open day, payment).
    /// </summary>
    public class LoginMode : BaseMode<LoginMode>
    {
        /// <summary>
        /// SelectServerMode raises UPDATE_SERVER when the server list changes and UPDATE_ACCOUNT
        /// when the account changes; LoginView and SelectServerView listen for them.
        /// </summary>
        public readonly int UPDATE_SERVER = 1;
        public readonly int UPDATE_ACCOUNT = 2;

        /// <summary>
        /// LoginInfos changed (a role was deleted); RoleCreateView refreshes its slots.
        /// </summary>
        public const int UPDATE_ROLE_LIST = 16;

        /// <summary>
        /// The chosen role is in the world.
        /// </summary>
        public const int UPDATE_ENTER_WORLD = 17;

        public PLoginInfo[] LoginInfos = new PLoginInfo[0];

        public int serverId;
        public string serverName = string.Empty;

        /// <summary>
        /// Days since the server opened, 1 on the opening day.
        /// </summary>
        public int serverOpenedDay;

        /// <summary>
        /// Index in LoginInfos of the role chosen on the role screen.
        /// </summary>
        public int selectIndex;

        /// <summary>
        /// When the role in the world was created (unix seconds); 0 before entering.
        /// </summary>
        public uint roleCreateTime;

        /// <summary>
        /// How many times the account has logged in, from the server.
        /// </summary>
        public int LogInNum;

        public bool PaymentOpened;

        /// <summary>
        /// Sent with SDK payments; empty without an SDK.
        /// </summary>
        public string PayExtentInfo = string.Empty;

        /// <summary>
        /// The account name typed on the login screen; sent with the login request.
        /// </summary>
        public string userName = string.Empty;

        /// <summary>
        /// The SDK's user id and token; empty when the account is typed by hand.
        /// </summary>
        public string Suid = string.Empty;
        public string VerifyToken = string.Empty;

        /// <summary>
        /// The login view was opened before (the update notice is fetched only the first time).
        /// </summary>
        public bool IsOpenLoginView;

        /// <summary>
        /// Role creation asks for an activation code.
        /// </summary>
        public bool NeedRegActiveCode;

        /// <summary>
        /// Where SelectServerControl fetches the servers the account has roles on; set by the
        /// start from its settings, empty for none.
        /// </summary>
        public string LoginedServerListUrl = string.Empty;

        /// <summary>
        /// The test-mode key typed on the login screen for the account authName; it goes with the
        /// logins of that account. authType 0 is none.
        /// </summary>
        public string authName = string.Empty;
        public byte authType;
        public string authKey = string.Empty;

        public void SetCommonAuthInfo(string name, int type, string key)
        {
            authName = name;
            authType = (byte)type;
            authKey = key;
        }

        /// <summary>
        /// Called before each connect: the roles and the choice of the last login are forgotten.
        /// </summary>
        public void PrepareTestLogin()
        {
            LoginInfos = new PLoginInfo[0];
            selectIndex = 0;
            roleCreateTime = 0;
        }

        /// <summary>
        /// Sends the new role; the server's answer comes to LoginControl.
        /// </summary>
        public void createRole(int job, int sex, uint hat, uint hair, uint hairColor, uint face, uint head, string name, string regCode)
        {
            AppNet.gameNet.send(Module_1.write_1_2(name, (byte)job, (byte)sex, hat, hair, hairColor, face, head, regCode));
        }
    }
}
