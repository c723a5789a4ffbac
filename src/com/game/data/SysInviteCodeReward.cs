/*
 * Invite reward record of jagged reward rows, a condition array and desc.
 */
namespace com.game.data
{
	public class SysInviteCodeReward
	{
		public uint unikey;

		public uint id;

		public uint type;

		public uint[][] reward;

		public uint[] condition;

		public string desc;
	}
}
