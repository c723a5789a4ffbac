/*
 * Plain record with one string field per weekday and no logic.
 */
namespace com.game.data
{
	public class SysWeekActivityVo
	{
		public uint unikey;

		public uint id;

		/// <summary>
		/// All seven weekday fields are independent strings, each null until set.
		/// </summary>
		public string monday;

		public string tuesday;

		public string wednesday;

		public string thursday;

		public string friday;

		public string saturday;

		public string sunday;
	}
}
