/*
 * Holds public fields and no logic; pos is the only signed array, so its entries may be negative,
 * unlike those in resource_id, skill or material.
 */
namespace com.game.data
{
	public class SysBloodTalent
	{
		public uint unikey;

		public uint type;

		public uint level;

		public string name;

		public string icon;

		public int[] pos;

		public uint[] resource_id;

		public uint update;

		public uint[] skill;

		public uint[] material;

		public uint exp;

		public uint[][] attribute;
	}
}
