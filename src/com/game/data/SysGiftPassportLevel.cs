/*
 * Level record whose common and special fields are jagged uint arrays.
 */
namespace com.game.data
{
	public class SysGiftPassportLevel
	{
		public uint unikey;

		public uint level;

		public uint exp;

		public uint[][] common;

		public uint[][] special;

		public uint show;
	}
}
