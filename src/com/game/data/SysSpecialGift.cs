/*
 * Public-field record; award is a jagged two-level uint array.
 */
namespace com.game.data
{
	public class SysSpecialGift
	{
		public uint unikey;

		public int id;

		public int lvl;

		public uint[][] award;

		public string content;
	}
}
