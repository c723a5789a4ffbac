/*
 * Decodes message 1321, whose whole body is one ushort code read into code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsLimitShopBuyMsg_5_41 : BaseProto
	{
		public ushort code;
		
		public GoodsLimitShopBuyMsg_5_41()
		{
		}
		
		/// <summary>
		/// 5*256 + 41 = 1321.
		/// </summary>
		public static int getCode()
		{
			return 1321;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
