/*
 * Holds public fields and no logic; item is flat and attribute is jagged, and both are null until
 * set.
 */
namespace com.game.data
{
	public class SysBloodEvolve
	{
		public uint unikey;

		public uint lvl;

		public uint pos;

		public uint condition;

		public uint full;

		public uint[] item;

		public uint[][] attribute;
	}
}
