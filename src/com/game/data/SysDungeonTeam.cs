/*
 * Plain team dungeon record in which show_reward is a single uint, not an array.
 */
namespace com.game.data
{
	public class SysDungeonTeam
	{
		public uint unikey;

		public uint map;

		public uint lvl;

		public uint diff;

		public string name;

		public int power;

		public string texture;

		public uint show_reward;

		public string desc;
	}
}
