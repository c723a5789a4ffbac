namespace Proto
{
	using System.IO;

	/// <summary>
	/// 上架: the answer to a sale (71_30, AuctionControl.Sell). No sell message came with the game:
	/// the command (71_30, unused in module 71) and the field layout were chosen from its user,
	/// AuctionMode.SellSuccess, which takes nothing but the sale's success (code 0).
	/// </summary>
	public class AuctionHouseSellMsg_71_30 : BaseProto
	{
		public ushort code;
		
		public AuctionHouseSellMsg_71_30()
		{
		}
		
		/// <summary>
		/// 71*256 + 30 = 18206.
		/// </summary>
		public static int getCode()
		{
			return 18206;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
