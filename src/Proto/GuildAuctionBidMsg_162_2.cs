/*
 * Decodes message 41474, which has an empty body: read consumes nothing, so the stream position
 * stays where it was.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildAuctionBidMsg_162_2 : BaseProto
	{
		
		public GuildAuctionBidMsg_162_2()
		{
		}
		
		/// <summary>
		/// 162*256 + 2 = 41474.
		/// </summary>
		public static int getCode()
		{
			return 41474;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
