/*
 * Plain record of public fields with no logic; color is a uint array, while border_color and attr
 * are strings.
 */
namespace com.game.data
{
	public class SysTitleVo
	{
		public uint unikey;

		public int id;

		public int type;

		public string name;

		public string intro;

		public uint res_type;

		public int res_id;

		public uint[] color;

		public string border_color;

		public string attr;

		public int capacity;

		public string condition;

		/// <summary>
		/// A plain int; nothing here converts or checks it.
		/// </summary>
		public int last_time;

		public string desc;
	}
}
