/*
 * Holds integer identifiers and values for activities as compile-time constants, so other code can
 * compare against named values instead of bare numbers.
 */
namespace com.game.module.Activity
{
    public class ActivityConstant
    {
		public const int LOGIN_REWARD = 1000001;
		public const int LEVEL_REWARD = 1000003;
		public const int ONLINE_REWARD = 1000004;
		public const int ZHANLI_REWARD = 1000005;
		public const int BIND_REWARD = 1000006;
        public const int FBINVITE_REWARD = 1000010;
        public const int LOGIN_LIMIT_TIME = 1001;
        public const int HOUR8_REWARD = 1002;
        public const int LOGIN_LIMIT_TIMElENGTH = 4;
        public const int RETURN_LANDING_IDLENGTH = 5;
        public const int RETURN_LANDING = 10000;
        public const int GUILD_MTASK_REWARD = 1000007;

		public const int GIFT_DOWNLOAD = 1000048;//专享礼包

    }


}
