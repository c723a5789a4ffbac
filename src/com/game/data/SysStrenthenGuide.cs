/*
 * Plain record of public fields, mixing string, uint and array values, with no methods.
 */
namespace com.game.data
{
	public class SysStrenthenGuide
	{
		public uint unikey;

		public uint id;

		public string name;

		public string[] icon;

		public uint type;

		public uint sub_type;

		public string desc;

		/// <summary>
		/// lvl_section and link_id are arrays that are null until set.
		/// </summary>
		public uint[] lvl_section;

		public uint lvl_power;

		public string link_tips;

		public uint[] link_id;

		public uint show_type;
	}
}
