/*
 * Five public fields and no logic; its three uint arrays are null until assigned.
 */
namespace com.game.data
{
	public class SysChallengeLordRewardGuildVo
	{
		public uint unikey;

		public uint id;

		public uint[] rank;

		public uint[] reward;

		public uint[] reward_show;
	}
}
