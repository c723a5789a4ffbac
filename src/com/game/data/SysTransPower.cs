/*
 * Plain data holder; earning is a jagged two-level ulong array.
 */
namespace com.game.data
{
	public class SysTransPower
	{
		public uint unikey;

		public uint id;

		public uint role_level;

		public uint num;

		public ulong[][] earning;

		public uint time;
	}
}
