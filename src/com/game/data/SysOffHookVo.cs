/*
 * A data row for each lvl, where prize is three levels deep (uint[][][]) and exp is a ulong.
 */
namespace com.game.data
{
	public class SysOffHookVo
	{
		public uint unikey;

		public uint lvl;

		public ulong exp;

		public uint[][][] prize;

		public int map;

		public uint[][] display;
	}
}
