/*
 * Holds public fields and no logic; map_id and need_lvl are separate arrays, and nothing here
 * keeps their lengths equal.
 */
namespace com.game.data
{
	public class SysDailyActivityDungeonVo
	{
		public uint unikey;

		public uint[] map_id;

		public byte[] need_lvl;
	}
}
