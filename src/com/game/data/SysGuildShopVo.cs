/*
 * Shop record in which several fields are bytes capped at 255. reward nests three levels deep,
 * while red_packet and buff nest two.
 */
namespace com.game.data
{
	public class SysGuildShopVo
	{
		public uint unikey;

		public uint id;

		public string name;

		public string desc;

		public byte type;

		public byte authority;

		public byte cost_type;

		public uint cost;

		public byte target;

		public byte[] limit;

		public uint[][][] reward;

		public uint[][] red_packet;

		public uint[][] buff;

		public byte tag;

		public uint icon;

		public byte color;
	}
}
