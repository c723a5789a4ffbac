/*
 * A data row for one lvl: name, icon, a skill list, exp, effect, and goods and attribute as jagged
 * uint rows.
 */
namespace com.game.data
{
	public class SysLoveRingVo
	{
		public uint unikey;

		public uint lvl;

		public string name;

		public uint icon;

		public uint[] skill;

		public uint[][] goods;

		public uint exp;

		public uint effect;

		public uint[][] attribute;
	}
}
