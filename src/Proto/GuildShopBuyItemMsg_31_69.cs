/*
 * Decodes message 8005: read takes a ushort code, a uint id and a one-byte times, with the byte
 * read last.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildShopBuyItemMsg_31_69 : BaseProto
	{
		public ushort code;
		public uint id;
		public byte times;
		
		public GuildShopBuyItemMsg_31_69()
		{
		}
		
		/// <summary>
		/// 31*256 + 69 = 8005.
		/// </summary>
		public static int getCode()
		{
			return 8005;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.times = proto_util.readUByte(msdata);
		}
	}
}
