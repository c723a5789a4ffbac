/*
 * Record pairing a signed id with jagged goods rows.
 */
namespace com.game.data
{
	public class SysGuildActivityRewardVo
	{
		public uint unikey;

		public int id;

		public uint[][] goods;
	}
}
