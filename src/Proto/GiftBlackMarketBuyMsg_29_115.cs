/*
 * Decodes a reply made of a 16-bit code followed by two unsigned 32-bit values, id and remainNum.
 * Each read moves the stream past the value it took, so the fields must be read in this order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftBlackMarketBuyMsg_29_115 : BaseProto
	{
		public ushort code;
		public uint id;
		public uint remainNum;
		
		public GiftBlackMarketBuyMsg_29_115()
		{
		}
		
		/// <summary>
		/// 29*256 + 115 = 7539.
		/// </summary>
		public static int getCode()
		{
			return 7539;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.remainNum = proto_util.readUInt(msdata);
		}
	}
}
