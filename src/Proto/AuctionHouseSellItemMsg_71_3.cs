namespace Proto
{
	using PCustomDataType;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// 竞价物品列表: the answer to GetSellItemInfo (71_3), the lots of the followed item (focus id 0:
	/// the player's bids), for AuctionMode.UpdateHouseBade. No message came with the game: the
	/// command (CMD_71_3, unused) and the field layout were chosen from its users, as 71_1's.
	/// </summary>
	public class AuctionHouseSellItemMsg_71_3 : BaseProto
	{
		public ushort page;
		public ushort pageSum;
		public List<PAuctionHouse> list = new List<PAuctionHouse>();
		
		public AuctionHouseSellItemMsg_71_3()
		{
		}
		
		/// <summary>
		/// 71*256 + 3 = 18179.
		/// </summary>
		public static int getCode()
		{
			return 18179;
		}

		public void read(MemoryStream msdata)
		{
			this.page = proto_util.readUShort(msdata);
			this.pageSum = proto_util.readUShort(msdata);
			PAuctionHouse.readLoop(msdata, this.list);
		}
	}
}
