namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// A currency shop's goods. No message came with the game for it: the command (15_13, unused
	/// in module 15, the mall's and shops' module) and the field layout were chosen from its users:
	/// StoreControl.GetStoreInfo(shopType) asks it, and StoreMode.UpdateStoreItems(shopType, items,
	/// refreshType, refreshMoney, num) takes the shop, the price of a paid refresh (money type 0:
	/// none left), the refreshes left and the goods. The server sends it again after a refresh.
	/// </summary>
	public class StoreInfoMsg_15_13 : BaseProto
	{
		public byte shopType;
		public byte refreshType;
		public uint refreshMoney;
		public ushort refreshNum;
		public List<PCustomDataType.PShopItem> items = new List<PCustomDataType.PShopItem>();

		public StoreInfoMsg_15_13()
		{
		}

		/// <summary>
		/// 15*256 + 13 = 3853.
		/// </summary>
		public static int getCode()
		{
			return 3853;
		}

		public void read(MemoryStream msdata)
		{
			this.shopType = proto_util.readUByte(msdata);
			this.refreshType = proto_util.readUByte(msdata);
			this.refreshMoney = proto_util.readUInt(msdata);
			this.refreshNum = proto_util.readUShort(msdata);
			PCustomDataType.PShopItem.readLoop(msdata, this.items);
		}
	}
}
