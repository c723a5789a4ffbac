/*
 * Guild level record in which max_member is a ushort, so it cannot go above 65535.
 */
namespace com.game.data
{
	public class SysGuildLevelVo
	{
		public uint unikey;

		public int level;

		public int need_fund;

		public int need_gold;

		public ushort max_member;

		public int max_kinght;

		public uint consume_fund;

		public int exp;

		public uint discount;

		public string describe;

		public uint reward;

		public uint time;
	}
}
