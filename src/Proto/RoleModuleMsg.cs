namespace Proto
{
	/// <summary>
	/// Command codes of the role module (3) used by the gold purchase. Each code is module * 256 + message.
	/// </summary>
	public class RoleModuleMsg
	{
		public const uint ROLE_GOLD_BUY_INFO_MSG_3_42 = 3 * 256 + 42;
		public const uint ROLE_GOLD_BUY_MSG_3_43 = 3 * 256 + 43;
	}
}
