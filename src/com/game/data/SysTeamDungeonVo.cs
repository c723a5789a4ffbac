/*
 * Plain record of public fields; most list-like values are stored as strings.
 */
namespace com.game.data
{
	public class SysTeamDungeonVo
	{
		public uint unikey;

		public int id;

		public string mon;

		public string reward_show;

		public string first_reward;

		public int group;

		public string group_name;
	}
}
