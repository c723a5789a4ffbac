namespace Proto
{
	using PCustomDataType;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// 二级分类: the answer to GetSubtypeInfo (71_2), for AuctionMode.UpdateSubtypeInfo. No message
	/// came with the game: the command (CMD_71_2, unused) and the field layout were chosen from its
	/// users: the asked type's subtypes, each with its name and the count on sale.
	/// </summary>
	public class AuctionHouseSubtypeMsg_71_2 : BaseProto
	{
		public List<PAuctionHouseSubtype> list = new List<PAuctionHouseSubtype>();
		
		public AuctionHouseSubtypeMsg_71_2()
		{
		}
		
		/// <summary>
		/// 71*256 + 2 = 18178.
		/// </summary>
		public static int getCode()
		{
			return 18178;
		}

		public void read(MemoryStream msdata)
		{
			PAuctionHouseSubtype.readLoop(msdata, this.list);
		}
	}
}
