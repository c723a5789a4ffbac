/*
 * Record of a hurt_reward array, junp_map and can_join, with can_join stored as a uint.
 */
namespace com.game.data
{
	public class SysGiftDungeon
	{
		public uint unikey;

		public uint key;

		public uint[] hurt_reward;

		public uint junp_map;

		public uint can_join;
	}
}
