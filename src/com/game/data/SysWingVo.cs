/*
 * Plain record of public fields; attribute is a jagged two-level uint array.
 */
namespace com.game.data
{
	public class SysWingVo
	{
		public uint unikey;

		public uint id;

		public uint level;

		public string name;

		public uint qlty;

		public uint icon;

		public uint[] goods;

		public uint model;

		public uint print;

		public uint[][] attribute;
	}
}
