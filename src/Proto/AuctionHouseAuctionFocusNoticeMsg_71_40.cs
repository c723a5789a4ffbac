/*
 * Decodes message 18216 as a uint, a single byte and another uint. Because kind sits in the
 * middle, id is read only after that byte is consumed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AuctionHouseAuctionFocusNoticeMsg_71_40 : BaseProto
	{
		public uint goodsId;
		public byte kind;
		public uint id;
		
		public AuctionHouseAuctionFocusNoticeMsg_71_40()
		{
		}
		
		/// <summary>
		/// 71*256 + 40 = 18216.
		/// </summary>
		public static int getCode()
		{
			return 18216;
		}

		public void read(MemoryStream msdata)
		{
			this.goodsId = proto_util.readUInt(msdata);
			this.kind = proto_util.readUByte(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
