/*
 * Plain record; goods, exp and aptitude_max are int arrays.
 */
namespace com.game.data
{
	public class SysWingGrowVo
	{
		public uint unikey;

		public int level;

		public int star;

		public string name;

		public int[] goods;

		public int wing;

		public int[] exp;

		public int[] aptitude_max;

		public uint[][] attribute;
	}
}
