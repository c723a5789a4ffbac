/*
 * Plain record of public fields with no methods.
 */
namespace com.game.data
{
	public class SysStarCraftGoalReward
	{
		public uint unikey;

		public uint id;

		public uint drop;

		public string title;
	}
}
