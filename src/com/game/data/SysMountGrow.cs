/*
 * A data row for a signed level: a skill list, goods and special_goods rows, exp, aptitude_max and
 * attribute rows.
 */
namespace com.game.data
{
	public class SysMountGrow
	{
		public uint unikey;

		public int level;

		public string name;

		public uint[] skill;

		public int[][] goods;

		public int[][] special_goods;

		public int mount;

		public int exp;

		public int[] aptitude_max;

		public uint[][] attribute;
	}
}
