namespace Proto
{
	using PCustomDataType;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// 交易行物品列表: the answer to GetAuctionInfo (71_1), for AuctionMode.UpdateInfo. No message
	/// came with the game: the command (CMD_71_1, unused) and the field layout were chosen from its
	/// users: the page, the page count and the page's lots.
	/// </summary>
	public class AuctionHouseInfoMsg_71_1 : BaseProto
	{
		public ushort page;
		public ushort pageSum;
		public List<PAuctionHouse> list = new List<PAuctionHouse>();
		
		public AuctionHouseInfoMsg_71_1()
		{
		}
		
		/// <summary>
		/// 71*256 + 1 = 18177.
		/// </summary>
		public static int getCode()
		{
			return 18177;
		}

		public void read(MemoryStream msdata)
		{
			this.page = proto_util.readUShort(msdata);
			this.pageSum = proto_util.readUShort(msdata);
			PAuctionHouse.readLoop(msdata, this.list);
		}
	}
}
