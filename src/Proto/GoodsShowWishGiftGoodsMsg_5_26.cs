/*
 * Decodes the message with code 1306: read takes a ushort code and then a uint named list from the
 * stream, always in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsShowWishGiftGoodsMsg_5_26 : BaseProto
	{
		public ushort code;
		public uint list;
		
		public GoodsShowWishGiftGoodsMsg_5_26()
		{
		}
		
		/// <summary>
		/// 5*256 + 26 = 1306.
		/// </summary>
		public static int getCode()
		{
			return 1306;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.list = proto_util.readUInt(msdata);
		}
	}
}
