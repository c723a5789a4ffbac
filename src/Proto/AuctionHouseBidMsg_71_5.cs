/*
 * Decodes message 18181 as two uints, isFixedPrice and then id. isFixedPrice keeps the raw uint
 * and is not converted to bool.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AuctionHouseBidMsg_71_5 : BaseProto
	{
		public uint isFixedPrice;
		public uint id;
		
		public AuctionHouseBidMsg_71_5()
		{
		}
		
		/// <summary>
		/// 71*256 + 5 = 18181.
		/// </summary>
		public static int getCode()
		{
			return 18181;
		}

		public void read(MemoryStream msdata)
		{
			this.isFixedPrice = proto_util.readUInt(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
