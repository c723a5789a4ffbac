/*
 * Decodes message 17923 as a ushort code followed by a single byte pos, read in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BlackMarketBuyMsg_70_3 : BaseProto
	{
		public ushort code;
		public byte pos;
		
		public BlackMarketBuyMsg_70_3()
		{
		}
		
		/// <summary>
		/// 70*256 + 3 = 17923.
		/// </summary>
		public static int getCode()
		{
			return 17923;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.pos = proto_util.readUByte(msdata);
		}
	}
}
