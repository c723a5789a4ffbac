namespace Proto
{
	using System.Collections.Generic;
	using System.IO;
	using PCustomDataType;

	/// <summary>
	/// 我的摊位: the answer to the stall request (71_4, AuctionControl.GetStallInfo). No stall message
	/// came with the game: the command (71_4, unused in module 71) and the field layout were chosen
	/// from its user, AuctionMode.UpdateMyStallInfo, which takes the player's listings.
	/// </summary>
	public class AuctionHouseStallMsg_71_4 : BaseProto
	{
		public List<PAuctionHouse> stall = new List<PAuctionHouse>();
		
		public AuctionHouseStallMsg_71_4()
		{
		}
		
		/// <summary>
		/// 71*256 + 4 = 18180.
		/// </summary>
		public static int getCode()
		{
			return 18180;
		}

		public void read(MemoryStream msdata)
		{
			PAuctionHouse.readLoop(msdata, stall);
		}
	}
}
