/*
 * Holds uint scalars, one string, a flat item array and a jagged attribute array, with no logic.
 */
namespace com.game.data
{
	public class SysBloodTalentSkill
	{
		public uint unikey;

		public uint type;

		public uint id;

		public uint level;

		public uint blood;

		public uint[] item;

		public uint way;

		public uint way_2;

		public uint icon;

		public string name;

		public uint skill;

		public uint item_2;

		public uint exp;

		public uint[][] attribute;
	}
}
