/*
 * Holds public fields and no logic; its four bool flags default to false, and valueArray is a
 * jagged signed int array.
 */
namespace com.game.data
{
	public class SysBuffVo
	{
		public uint unikey;

		public int id;

		public string name;

		public string desc;

		public int lvl;

		public bool is_debuff;

		public int type;

		public int[][] valueArray;

		public int last_type;

		public int last_val;

		public int last_val_pet;

		public int last_interval;

		public bool dead_remove;

		public int res;

		public bool show;

		public int effect;

		public int eff_position;

		public bool can_turn;

		public int target;

		public int state_perform;

		public uint ui;

		public uint[] buff_trigger;

		/// <summary>
		/// This field is a ulong, so it can hold values beyond the 32-bit range of the other
		/// fields.
		/// </summary>
		public ulong vs_special;
	}
}
