/*
 * Public-field record; reward is a three-level jagged uint array.
 */
namespace com.game.data
{
	public class SysSevenDayRewardVo
	{
		public uint unikey;

		public uint type;

		public uint icon;

		public uint[][][] reward;
	}
}
