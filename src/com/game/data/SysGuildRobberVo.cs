/*
 * Record of reward, num_reward, reward_1 and reward_2 values.
 */
namespace com.game.data
{
	public class SysGuildRobberVo
	{
		public uint unikey;

		public uint id;

		public uint reward;

		public uint num_reward;

		public uint reward_1;

		public uint reward_2;
	}
}
