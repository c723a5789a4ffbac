/*
 * Helper record in which act_id is unsigned while the other numbers are signed ints.
 */
namespace com.game.data
{
	public class SysHelper
	{
		public uint unikey;

		public int id;

		public int type;

		public uint act_id;

		public string name;

		public string desc;

		public int num1;

		public int time;

		public int num2;

		public int act_icon;
	}
}
