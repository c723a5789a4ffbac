/*
 * Element soul record whose attribute is a jagged uint array, so its rows may vary in length.
 */
namespace com.game.data
{
	public class SysEleSoul
	{
		public uint unikey;

		public uint id;

		public string name;

		public uint icon;

		public uint type;

		public uint pos;

		public uint level;

		public uint grade;

		public uint color;

		public uint destroy;

		public uint[][] attribute;
	}
}
