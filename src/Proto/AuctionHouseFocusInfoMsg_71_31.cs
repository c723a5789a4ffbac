namespace Proto
{
	using PCustomDataType;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// 关注列表: the hero's followed records, pushed on entering the world (AuctionMode.AuctionHouseFocusInfo
	/// keeps them without a redraw, so they are in before the focus tab opens). No message came with the
	/// game: the command (71_31, unused in module 71) and the layout, the records as the save (71_32)
	/// sends them, were chosen from its users.
	/// </summary>
	public class AuctionHouseFocusInfoMsg_71_31 : BaseProto
	{
		public List<PAuctionHouseFocus> list = new List<PAuctionHouseFocus>();
		
		public AuctionHouseFocusInfoMsg_71_31()
		{
		}
		
		/// <summary>
		/// 71*256 + 31 = 18207.
		/// </summary>
		public static int getCode()
		{
			return 18207;
		}

		public void read(MemoryStream msdata)
		{
			PAuctionHouseFocus.readLoop(msdata, list);
		}
	}
}
