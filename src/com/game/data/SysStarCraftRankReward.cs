/*
 * Public-field data holder with no behaviour.
 */
namespace com.game.data
{
	public class SysStarCraftRankReward
	{
		public uint unikey;

		public uint id;

		public string desc;

		public uint drop;
	}
}
