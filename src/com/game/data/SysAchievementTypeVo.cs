/*
 * Four public fields and no logic; name stays null until assigned.
 */
namespace com.game.data
{
	public class SysAchievementTypeVo
	{
		public uint unikey;

		public int type;

		public string name;

		public uint icon;
	}
}
