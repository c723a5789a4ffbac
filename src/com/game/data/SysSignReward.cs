/*
 * Public-field record with a jagged reward array and an icon array.
 */
namespace com.game.data
{
	public class SysSignReward
	{
		public uint unikey;

		public uint day;

		public uint[][] reward;

		public uint[] icon;
	}
}
