/*
 * A data row of type, level_res and effect, with attribute as jagged uint rows.
 */
namespace com.game.data
{
	public class SysMonsterBookLevelres
	{
		public uint unikey;

		public uint type;

		public uint level_res;

		public uint effect;

		public uint[][] attribute;
	}
}
