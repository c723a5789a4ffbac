/*
 * Plain record of public fields; show_reward is a uint array.
 */
namespace com.game.data
{
	public class SysTower
	{
		public uint unikey;

		public uint group;

		public uint floor;

		public string group_name;

		public string floor_name;

		public int power;

		public int map;

		public uint[] show_reward;
	}
}
