/*
 * Equipment record with over forty public fields mixing signed ints, uint arrays and strings. It
 * has no methods, so consumers read the fields directly and must handle arrays that are still
 * null.
 */
namespace com.game.data
{
	public class SysEquipVo
	{
		public uint unikey;

		public int id;

		public string name;

		public int icon;

		public int down_icon;

		public int type;

		public int pos;

		public int max_stack;

		public int job;

		public int lvl;

		public int sex;

		public int[] gem_type;

		public int grade;

		public int color;

		public string frame_eff;

		public uint[] star;

		public int equip_skill;

		public uint[] ex_att;

		public uint[] ex_att_2;

		/// <summary>
		/// special1, special2 and special3 are each jagged, and any of them may be null on its own.
		/// </summary>
		public uint[][] special1;

		public uint[][] special2;

		public uint[][] special3;

		public string[] name1;

		public int durability;

		public int resource_id;

		public int print;

		public string skin_effect;

		public int suit_id;

		public string display;

		public int destroy;

		public int[] auction_type;

		public uint combine;

		public string desc;

		public uint can_warehouse;

		public uint warehouse_point;

		public uint[][] attribute;
	}
}
