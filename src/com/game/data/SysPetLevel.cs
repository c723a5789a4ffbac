/*
 * A data row for each level, with a ulong exp and apt_limit.
 */
namespace com.game.data
{
	public class SysPetLevel
	{
		public uint unikey;

		public uint level;

		public ulong exp;

		public uint apt_limit;
	}
}
