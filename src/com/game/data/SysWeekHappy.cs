/*
 * Public-field data holder with no methods.
 */
namespace com.game.data
{
	public class SysWeekHappy
	{
		public uint unikey;

		public int id;

		public string desc_name;

		public string desc;

		public int drop_num;

		public uint award_id;
	}
}
