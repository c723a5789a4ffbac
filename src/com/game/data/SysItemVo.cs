/*
 * Item record with about fifty public fields, mostly ints, strings and bools plus a few unsigned
 * values. It has no methods, so bool fields stay false and strings stay null until assigned.
 */
namespace com.game.data
{
	public class SysItemVo
	{
		public uint unikey;

		public int id;

		public string name;

		public string desc;

		public int icon;

		public string big_icon;

		public string right_icon;

		public int down_icon;

		public string use_tips;

		public string source;

		public int type;

		public int subtype;

		public int color;

		public int lvl;

		public int vip;

		/// <summary>
		/// need_goods, like value, attr and formula below, is a plain string, and nothing in this
		/// class parses it.
		/// </summary>
		public string need_goods;

		public bool can_use;

		public int direction;

		public string type_tips;

		public int job;

		public int max_stack;

		public int price;

		public bool can_sell;

		public bool sell_prompt;

		public bool can_drop;

		public bool destruct_prompt;

		public int time_type;

		public int time;

		public string value;

		public string attr;

		public int goods_price;

		public int cost;

		public string display;

		public string formula;

		public string other;

		public string show;

		public uint min_price;

		public uint can_warehouse;

		public uint warehouse_point;

		public int feed_exp;

		public bool can_market;

		public int[] auction_type;

		public uint max_use;

		public bool mind_use;

		public bool filter;

		public uint show_num;

		public string frame_eff;
	}
}
