/*
 * Plain data holder for tower floor fields; its arrays and strings stay null until assigned, and
 * its numbers start at zero.
 */
namespace com.game.data
{
	public class SysDemonTower
	{
		public uint unikey;

		public uint group;

		public uint floor;

		public string group_name;

		public string floor_name;

		public int power;

		public int map;

		public uint[] show_reward;

		public uint[] show_reward_first;

		public uint[] show_reward_must;
	}
}
