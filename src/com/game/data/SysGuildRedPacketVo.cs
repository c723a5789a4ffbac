/*
 * Record of type, recharge_limit and red_limit, all as uints.
 */
namespace com.game.data
{
	public class SysGuildRedPacketVo
	{
		public uint unikey;

		public uint id;

		public uint type;

		public uint recharge_limit;

		public uint red_limit;
	}
}
