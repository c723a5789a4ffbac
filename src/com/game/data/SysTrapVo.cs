/*
 * Plain record of public fields with no methods; numeric values mix int and uint, and data and
 * action are strings.
 */
namespace com.game.data
{
	public class SysTrapVo
	{
		public uint unikey;

		public int id;

		public string name;

		public int type;

		public int subType;

		public int delay;

		public int interval;

		public int range;

		public string data;

		public int res;

		public uint print;

		/// <summary>
		/// recycle and show_name are the only bool fields; every other flag-like value here is a
		/// uint.
		/// </summary>
		public bool recycle;

		public bool show_name;

		public uint model_radio;

		public uint collect_time;

		public string text;

		public uint angle;

		public string action;

		public uint path;

		public uint active;

		public uint is_stop;
	}
}
