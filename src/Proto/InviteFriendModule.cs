namespace Proto
{
	/// <summary>
	/// Command codes of the invite-friend module (89). Each code is module * 256 + message.
	/// </summary>
	public class InviteFriendModule
	{
		public const uint CMD_89_1 = 89 * 256 + 1;
		public const uint CMD_89_2 = 89 * 256 + 2;
		public const uint CMD_89_3 = 89 * 256 + 3;
		public const uint CMD_89_4 = 89 * 256 + 4;
	}
}
