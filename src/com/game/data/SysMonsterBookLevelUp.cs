/*
 * A data row for each bookgrid and level, with star_limit, level_exp and attribute rows.
 */
namespace com.game.data
{
	public class SysMonsterBookLevelUp
	{
		public uint unikey;

		public uint bookgrid;

		public uint level;

		public uint star_limit;

		public uint level_exp;

		public uint[][] attribute;
	}
}
