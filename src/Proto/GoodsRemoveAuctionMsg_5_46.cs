/*
 * Decodes message 1326, a single ushort code read into code, with no other field after it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsRemoveAuctionMsg_5_46 : BaseProto
	{
		public ushort code;
		
		public GoodsRemoveAuctionMsg_5_46()
		{
		}
		
		/// <summary>
		/// 5*256 + 46 = 1326.
		/// </summary>
		public static int getCode()
		{
			return 1326;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
