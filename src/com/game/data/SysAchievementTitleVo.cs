/*
 * Seven public fields and no logic; att is a jagged uint array and stays null until assigned.
 */
namespace com.game.data
{
	public class SysAchievementTitleVo
	{
		public uint unikey;

		public uint lvl;

		public uint achievement;

		public string title_name;

		public int color;

		public uint res_id;

		public uint[][] att;
	}
}
