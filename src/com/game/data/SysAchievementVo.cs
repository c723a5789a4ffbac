/*
 * Holds public fields and no logic; the signed int fields such as id and level can hold negatives,
 * unlike the uint ones.
 */
namespace com.game.data
{
	public class SysAchievementVo
	{
		public uint unikey;

		public int id;

		public string name;

		public int type;

		public uint midtype;

		public int subtype;

		public int level;

		public int condition;

		public uint[] item_reward;

		public int reward;

		public string dec;

		public uint title;
	}
}
