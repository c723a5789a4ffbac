/*
 * Plain record of key, day and a single drop value.
 */
namespace com.game.data
{
	public class SysGiftLiveness
	{
		public uint unikey;

		public uint key;

		public uint day;

		public uint drop;
	}
}
