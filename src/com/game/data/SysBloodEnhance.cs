/*
 * Holds public fields and no logic; attribute is a jagged uint array and is null until set.
 */
namespace com.game.data
{
	public class SysBloodEnhance
	{
		public uint unikey;

		public uint lvl;

		public uint pos;

		public uint item;

		public uint num;

		public uint full;

		public uint[][] attribute;
	}
}
