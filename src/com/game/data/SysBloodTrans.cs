/*
 * Five public fields and no logic; every field is uint and defaults to zero.
 */
namespace com.game.data
{
	public class SysBloodTrans
	{
		public uint unikey;

		public uint level;

		public uint trans;

		public uint consume;

		public uint limit;
	}
}
