namespace Proto
{
	using PCustomDataType;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// 关注保存: the answer to the focus tab's save or reset (71_32, AuctionControl.Focus), the records
	/// as saved, which AuctionMode.UpdateAuctionHouseFocusInfo merges into its list. No message came with
	/// the game: the command (71_32, unused in module 71) and the layout, the request's own records,
	/// were chosen from its users.
	/// </summary>
	public class AuctionHouseFocusUpdateMsg_71_32 : BaseProto
	{
		public List<PAuctionHouseFocus> list = new List<PAuctionHouseFocus>();
		
		public AuctionHouseFocusUpdateMsg_71_32()
		{
		}
		
		/// <summary>
		/// 71*256 + 32 = 18208.
		/// </summary>
		public static int getCode()
		{
			return 18208;
		}

		public void read(MemoryStream msdata)
		{
			PAuctionHouseFocus.readLoop(msdata, list);
		}
	}
}
