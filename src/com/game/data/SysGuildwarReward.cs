/*
 * Plain record of turn, rank and a single drop value.
 */
namespace com.game.data
{
	public class SysGuildwarReward
	{
		public uint unikey;

		public uint turn;

		public uint rank;

		public uint drop;
	}
}
