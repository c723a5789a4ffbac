/*
 * Holds uint command codes for the 53 and 118 message groups as constants, so they can serve as
 * switch case labels and compare with getCode results.
 */
namespace Proto
{
	/// <summary>
	/// Command codes of the liveness (53) and reward-find (118) messages. Each code is module * 256 + message.
	/// </summary>
	public class ProtoID
	{
		/// <summary>
		/// 53*256 + 1 = 13569; this group covers 13569 to 13576, with no constants for messages 4
		/// and 5.
		/// </summary>
		public const uint LIVENESS_INFO_MSG_53_1 = 53 * 256 + 1;
		public const uint LIVENESS_INFO_UPDATE_MSG_53_2 = 53 * 256 + 2;
		public const uint CODE_REWARD_RESPONSE53_3 = 53 * 256 + 3;
		public const uint DAILY_REWARD_RESPONSE53_6 = 53 * 256 + 6;
		public const uint SWEEP_RESULT_MSG_53_7 = 53 * 256 + 7;
		public const uint LIVENESSS_ACTIVITY_STATUS_MSG53_8 = 53 * 256 + 8;
		/// <summary>
		/// 118*256 + 1 = 30209, the value RewardFindInfoMsg_118_1.getCode returns; that method
		/// gives an int, while these constants are uint.
		/// </summary>
		public const uint REWARD_FIND_INFO_MSGS_118_1 = 118 * 256 + 1;
		public const uint REWARD_FIND_OneInfo_MSGS_118_2 = 118 * 256 + 2;
		public const uint REWARD_FIND_OneKEYPRICE_INFO_MSGS_118_3 = 118 * 256 + 3;
		public const uint REWARD_FIND_OneKEYFind_INFO_MSGS_118_4 = 118 * 256 + 4;
		public const uint REWARD_FIND_UpdatePushCoin_INFO_MSGS_118_5 = 118 * 256 + 5;
	}
}
