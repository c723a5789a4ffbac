/*
 * Decodes message 15/11 as a ushort code followed by a uint goodsId, with no further fields read
 * from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MallDiscountGoodsBuyMsg_15_11 : BaseProto
	{
		public ushort code;
		public uint goodsId;
		
		public MallDiscountGoodsBuyMsg_15_11()
		{
		}
		
		/// <summary>
		/// 15*256 + 11 = 3851.
		/// </summary>
		public static int getCode()
		{
			return 3851;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.goodsId = proto_util.readUInt(msdata);
		}
	}
}
