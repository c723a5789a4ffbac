/*
 * Holds public fields and no logic; each of the three jagged reward arrays may have rows of
 * differing length.
 */
namespace com.game.data
{
	public class SysAdventure
	{
		public uint unikey;

		public uint id;

		public uint order;

		public uint map_id;

		public uint[] term;

		public uint[][] reward_1;

		public uint[][] reward_2;

		public uint[][] reward_3;

		public uint unlock;
	}
}
