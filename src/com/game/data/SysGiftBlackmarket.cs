/*
 * Market record in which onetime and num are signed and the other numeric fields are unsigned.
 */
namespace com.game.data
{
	public class SysGiftBlackmarket
	{
		public uint unikey;

		public uint key;

		public uint[] goods;

		public int onetime;

		public int num;

		public uint is_show;

		public uint refresh_time;

		public uint refresh_cost;

		public uint tag;
	}
}
