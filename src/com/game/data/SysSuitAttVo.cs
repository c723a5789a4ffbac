/*
 * Public-field record; pos is an array and attribute is jagged.
 */
namespace com.game.data
{
	public class SysSuitAttVo
	{
		public uint unikey;

		public uint id;

		public uint type;

		public uint suit;

		public uint grade;

		public uint num;

		public uint[] pos;

		public string name;

		public uint[][] attribute;
	}
}
