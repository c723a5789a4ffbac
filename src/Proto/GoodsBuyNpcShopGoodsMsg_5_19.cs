/*
 * Decodes message 1299: a ushort code followed by a ushort id. This id is 16-bit, where most ids
 * in these messages are uint.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsBuyNpcShopGoodsMsg_5_19 : BaseProto
	{
		public ushort code;
		public ushort id;
		
		public GoodsBuyNpcShopGoodsMsg_5_19()
		{
		}
		
		/// <summary>
		/// 5*256 + 19 = 1299.
		/// </summary>
		public static int getCode()
		{
			return 1299;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUShort(msdata);
		}
	}
}
