/*
 * Passport task record in which start_time and end_time are uint arrays rather than single values,
 * and condition and goods are arrays too.
 */
namespace com.game.data
{
	public class SysGiftPassport
	{
		public uint unikey;

		public uint key;

		public uint id;

		public string desc;

		public uint week;

		public uint type;

		public uint[] start_time;

		public uint[] end_time;

		public uint sort;

		public uint[] condition;

		public uint progress;

		public uint[] goods;

		public uint stars;

		public uint turning;
	}
}
