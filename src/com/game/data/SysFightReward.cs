/*
 * Plain record pairing a signed rank with a signed rank_award.
 */
namespace com.game.data
{
	public class SysFightReward
	{
		public uint unikey;

		public int rank;

		public int rank_award;
	}
}
