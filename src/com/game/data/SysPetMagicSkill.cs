/*
 * A data row for each level, with icon and name strings, buff, item, exp and attribute rows.
 */
namespace com.game.data
{
	public class SysPetMagicSkill
	{
		public uint unikey;

		public uint level;

		public string icon;

		public string name;

		public uint buff;

		public uint item;

		public uint exp;

		public uint[][] attribute;
	}
}
