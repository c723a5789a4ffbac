/*
 * Holds public fields and no logic; condition and goods are uint arrays that are null until
 * assigned, and desc is the only string.
 */
namespace com.game.data
{
	public class SysCarnival
	{
		public uint unikey;

		public uint id;

		public string desc;

		public uint type;

		public uint days;

		public uint sort;

		public uint[] condition;

		public uint progress;

		public uint[] goods;

		public uint stars;

		public uint turning;
	}
}
