/*
 * Holds public fields and no logic; attr is three levels deep, so each attr[i][j] is its own uint
 * array.
 */
namespace com.game.data
{
	public class SysBossManual
	{
		public uint unikey;

		public uint id;

		public uint type;

		public string type_name;

		public uint color;

		public uint item;

		public uint lvl;

		public uint[][][] attr;

		public uint[] exp;

		public uint resource_id;

		public string name;
	}
}
