/*
 * Public-field record; type and subtype are single bytes, so each holds 0 to 255.
 */
namespace com.game.data
{
	public class SysTreasurePreview
	{
		public uint unikey;

		public uint id;

		public byte type;

		public byte subtype;
	}
}
