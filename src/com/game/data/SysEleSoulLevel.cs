/*
 * Level record holding only level, consume and jagged attribute rows.
 */
namespace com.game.data
{
	public class SysEleSoulLevel
	{
		public uint unikey;

		public uint level;

		public uint consume;

		public uint[][] attribute;
	}
}
