/*
 * Holds public fields and no logic; notice is the only string, and every other field is uint.
 */
namespace com.game.data
{
	public class SysCopyNotice
	{
		public uint unikey;

		public uint map;

		public uint stage;

		public string notice;

		public uint time;

		public uint show;
	}
}
