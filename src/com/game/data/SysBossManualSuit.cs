/*
 * Holds public fields and no logic; attribute is a jagged uint array and is null by default.
 */
namespace com.game.data
{
	public class SysBossManualSuit
	{
		public uint unikey;

		public uint id;

		public uint type;

		public uint color;

		public string name;

		public uint lvl;

		public uint num;

		public uint[][] attribute;
	}
}
