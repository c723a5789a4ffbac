/*
 * Public-field record; icon and icon_reward are separate arrays.
 */
namespace com.game.data
{
	public class SysTeilTreasureReward
	{
		public uint unikey;

		public uint id;

		public uint goods;

		public string[] icon;

		public uint[] icon_reward;
	}
}
