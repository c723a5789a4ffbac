/*
 * Decodes message 41473: read takes the uints isJoin and profitRebate, then lets
 * PGuildAuction.readLoop fill auctionList. The list is created with the object, so the call never
 * receives null.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildAuctionInfoMsg_162_1 : BaseProto
	{
		public uint isJoin;
		public uint profitRebate;
		public List<PCustomDataType.PGuildAuction> auctionList = new List<PCustomDataType.PGuildAuction>();
		
		public GuildAuctionInfoMsg_162_1()
		{
		}
		
		/// <summary>
		/// 162*256 + 1 = 41473.
		/// </summary>
		public static int getCode()
		{
			return 41473;
		}

		public void read(MemoryStream msdata)
		{
			this.isJoin = proto_util.readUInt(msdata);
			this.profitRebate = proto_util.readUInt(msdata);
			PCustomDataType.PGuildAuction.readLoop(msdata, this.auctionList);
		}
	}
}
