/*
 * Record mapping an id to a single drop value.
 */
namespace com.game.data
{
	public class SysGuildwarRewardPerson
	{
		public uint unikey;

		public uint id;

		public uint drop;
	}
}
