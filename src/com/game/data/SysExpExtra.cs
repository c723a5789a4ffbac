/*
 * Per-lvl record of three ulong values, which can hold amounts beyond the uint range.
 */
namespace com.game.data
{
	public class SysExpExtra
	{
		public uint unikey;

		public uint lvl;

		public ulong task_exp;

		public ulong task_guild;

		public ulong campfire;
	}
}
