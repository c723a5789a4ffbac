/*
 * A data row of an id and a drop, both uint.
 */
namespace com.game.data
{
	public class SysPubgGoalReward
	{
		public uint unikey;

		public uint id;

		public uint drop;
	}
}
