/*
 * Record mapping an id to a drop array.
 */
namespace com.game.data
{
	public class SysGuildwarPointReward
	{
		public uint unikey;

		public uint id;

		public uint[] drop;
	}
}
