/*
 * A data row of an id, desc text and a drop.
 */
namespace com.game.data
{
	public class SysPubgRankReward
	{
		public uint unikey;

		public uint id;

		public string desc;

		public uint drop;
	}
}
