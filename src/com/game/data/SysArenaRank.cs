/*
 * Holds public fields and no logic; every numeric field is uint, so none can hold a negative
 * value.
 */
namespace com.game.data
{
	public class SysArenaRank
	{
		public uint unikey;

		public uint id;

		public string name;

		public string icon;

		public uint rank_score;

		public uint win_point;

		public uint lose_point;

		public uint single_award_win;

		public uint single_award_lose;

		public uint daily_award;
	}
}
