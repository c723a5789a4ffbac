/*
 * Dungeon reward record mixing scalar amounts, raw strings and three nested uint arrays, with no
 * logic.
 */
namespace com.game.data
{
	public class SysDungeonRewardVo
	{
		public uint unikey;

		public int map_id;

		public int role_exp;

		public int trump_exp;

		public int gold_reward;

		public string first_goods;

		public int first_soul;

		public int is_draw;

		/// <summary>
		/// The three goods_reward arrays nest three levels deep, so any level may be null or
		/// ragged; check each depth before indexing it.
		/// </summary>
		public uint[][][] goods_reward1;

		public uint[][][] goods_reward2;

		public uint[][][] goods_reward3;

		public string show;

		public string mon_info;

		public string ext_goods;
	}
}
