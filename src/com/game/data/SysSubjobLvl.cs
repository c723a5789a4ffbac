/*
 * Plain record of public fields; name is a string array and item_show is a jagged array.
 */
namespace com.game.data
{
	public class SysSubjobLvl
	{
		public uint unikey;

		public uint lvl;

		public uint type;

		public string[] name;

		public uint[] icon;

		public uint exp;

		public uint gold;

		public uint guild;

		public uint role_lvl;

		public uint value;

		public uint[][] item_show;
	}
}
