/*
 * Holds the gift-module command numbers as uint constants that other code can register or match
 * against. Every value shares the base 29 * 256 = 7424. For example, CMD_29_133 evaluates to 7424
 * + 133 = 7557, the same number GiftOpenRankMsg_29_133.getCode returns.
 */
namespace Proto
{
	/// <summary>
	/// Command codes of the gift module (29) the activity control registers. Each code is module * 256 + message.
	/// </summary>
	public class GiftModule
	{
		/// <summary>
		/// The message part must stay below 256, or the code runs into the next module: 29 * 256 +
		/// 256 equals 30 * 256. Because these are const, their values are compiled into every
		/// caller, so changing one needs those callers rebuilt.
		/// </summary>
		public const uint CMD_29_0 = 29 * 256 + 0;
		public const uint CMD_29_1 = 29 * 256 + 1;
		public const uint CMD_29_5 = 29 * 256 + 5;
		public const uint CMD_29_6 = 29 * 256 + 6;
		public const uint CMD_29_7 = 29 * 256 + 7;
		public const uint CMD_29_8 = 29 * 256 + 8;
		public const uint CMD_29_17 = 29 * 256 + 17;
		public const uint CMD_29_20 = 29 * 256 + 20;
		public const uint CMD_29_39 = 29 * 256 + 39;
		public const uint CMD_29_40 = 29 * 256 + 40;
		public const uint CMD_29_41 = 29 * 256 + 41;
		public const uint CMD_29_42 = 29 * 256 + 42;
		public const uint CMD_29_43 = 29 * 256 + 43;
		public const uint CMD_29_44 = 29 * 256 + 44;
		public const uint CMD_29_46 = 29 * 256 + 46;
		public const uint CMD_29_48 = 29 * 256 + 48;
		public const uint CMD_29_49 = 29 * 256 + 49;
		public const uint CMD_29_50 = 29 * 256 + 50;
		public const uint CMD_29_52 = 29 * 256 + 52;
		public const uint CMD_29_53 = 29 * 256 + 53;
		public const uint CMD_29_54 = 29 * 256 + 54;
		public const uint CMD_29_55 = 29 * 256 + 55;
		public const uint CMD_29_56 = 29 * 256 + 56;
		public const uint CMD_29_57 = 29 * 256 + 57;
		public const uint CMD_29_58 = 29 * 256 + 58;
		public const uint CMD_29_59 = 29 * 256 + 59;
		public const uint CMD_29_60 = 29 * 256 + 60;
		public const uint CMD_29_61 = 29 * 256 + 61;
		public const uint CMD_29_68 = 29 * 256 + 68;
		public const uint CMD_29_72 = 29 * 256 + 72;
		public const uint CMD_29_73 = 29 * 256 + 73;
		public const uint CMD_29_133 = 29 * 256 + 133;
		public const uint CMD_29_134 = 29 * 256 + 134;
		public const uint CMD_29_135 = 29 * 256 + 135;
		public const uint CMD_29_136 = 29 * 256 + 136;
	}
}
