namespace Proto
{
	using System.IO;

	/// <summary>
	/// The answer to buying a currency shop's goods. No message came with the game for it: the
	/// command (15_14, unused in module 15) and the field layout were chosen from its users:
	/// StoreControl.BuyGoods(shopType, pos, goodsId) asks it, and StoreMode.UpdateBuy(shopType,
	/// pos) takes the shop and the bought slot, after a result code (an error code when refused,
	/// such as too little of the shop's money).
	/// </summary>
	public class StoreBuyMsg_15_14 : BaseProto
	{
		public ushort code;
		public byte shopType;
		public byte pos;

		public StoreBuyMsg_15_14()
		{
		}

		/// <summary>
		/// 15*256 + 14 = 3854.
		/// </summary>
		public static int getCode()
		{
			return 3854;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.shopType = proto_util.readUByte(msdata);
			this.pos = proto_util.readUByte(msdata);
		}
	}
}
