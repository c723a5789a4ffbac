/*
 * Plain record of public fields with no methods or logic.
 */
namespace com.game.data
{
	public class SysRoleGrowUp
	{
		public uint unikey;

		public uint level;

		public ulong exp_level;
	}
}
