/*
 * Record holding a jagged exp array and an update value.
 */
namespace com.game.data
{
	public class SysGiftPassportOther
	{
		public uint unikey;

		public uint id;

		public uint[][] exp;

		public uint update;
	}
}
