/*
 * Plain record of public fields; silver and solid are strings, while the numeric lists are int
 * arrays.
 */
namespace com.game.data
{
	public class SysStrenthVo
	{
		public uint unikey;

		public int strenlvl;

		public string silver;

		public string solid;

		public int use_id;

		public int[] increment;

		public int success;

		/// <summary>
		/// att and goods_tu are jagged, so their rows can differ in length.
		/// </summary>
		public int[][] att;

		public int[][] goods_tu;
	}
}
