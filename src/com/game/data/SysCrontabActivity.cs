/*
 * Holds public fields and no logic, mixing uint scalars and arrays, text fields, one byte and two
 * bool flags; times appear both as the time array and as the separate start_hour and start_min
 * fields.
 */
namespace com.game.data
{
	public class SysCrontabActivity
	{
		public uint unikey;

		public uint key;

		public uint id;

		public string name;

		public uint[] day_special;

		public uint day;

		public uint[] time;

		public uint start_hour;

		public uint start_min;

		public uint last_time;

		public uint turn;

		public uint not_show;

		public string instruction;

		public string icon;

		/// <summary>
		/// This field is a byte, so its values are limited to 0 through 255.
		/// </summary>
		public byte color;

		public string rewards;

		public string des;

		public uint ranks;

		public uint[] map;

		public bool is_match;

		public bool is_inter;

		public uint level;

		public uint[] jb;

		public uint hd;

		public string open_des;

		public uint if_show;

		public string shownews_map;

		public string shownews_words;
	}
}
