/*
 * A data row of id, name, desc, reward, offer and assist_reward.
 */
namespace com.game.data
{
	public class SysPubgTitleVo
	{
		public uint unikey;

		public uint id;

		public string name;

		public string desc;

		public uint reward;

		public uint offer;

		public uint assist_reward;
	}
}
