/*
 * A data row for each bookgrid and star: two goods/num pairs, suc_write, suc_real, fail_min,
 * fail_max and star_att.
 */
namespace com.game.data
{
	public class SysMonsterBookStarUp
	{
		public uint unikey;

		public uint bookgrid;

		public uint star;

		public uint goods1;

		public uint num1;

		public uint goods2;

		public uint num2;

		public uint suc_write;

		public uint suc_real;

		public uint fail_min;

		public uint fail_max;

		public uint star_att;
	}
}
