/*
 * Holds public fields and no logic; id, order, type, limit, each, max and find_id are signed ints,
 * and most other numeric fields are uint.
 */
namespace com.game.data
{
	public class SysDailyActivityVo
	{
		public uint unikey;

		public int id;

		public int order;

		public string name;

		public int type;

		public uint[] tab;

		public string times;

		public int limit;

		public int each;

		public int max;

		public string icon;

		/// <summary>
		/// This field is a byte, so color is limited to 0 through 255.
		/// </summary>
		public byte color;

		public string rewards;

		public string rewards_bind;

		public string info;

		public string mode;

		public string des;

		public uint ranks;

		public uint[] map;

		public uint is_limit;

		/// <summary>
		/// Both flags default to false when they are not set.
		/// </summary>
		public bool is_match;

		public bool is_inter;

		public uint level;

		public uint[] max_reward;

		public uint[] jb;

		public uint hd;

		public string open_des;

		public uint show_task;

		public uint can_add;

		public int find_id;
	}
}
