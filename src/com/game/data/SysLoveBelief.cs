/*
 * A data row with no logic: an int lvl, a goods list, believe, and add as jagged int rows.
 */
namespace com.game.data
{
	public class SysLoveBelief
	{
		public uint unikey;

		public int lvl;

		public int[] goods;

		public int believe;

		public int[][] add;
	}
}
