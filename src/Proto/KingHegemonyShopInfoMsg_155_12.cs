namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	public class KingHegemonyShopInfoMsg_155_12
	{
		/// <summary>
		/// 商店类型：1 军需处 3 目标物 (2019-08-13取消)
		/// </summary>
		public byte type;
		/// <summary>
		/// 商品剩余刷新次数
		/// </summary>
		public byte times;
		/// <summary>
		///  [P#197]
		/// </summary>
		public List<PCustomDataType.PShopItem> items = new List<PCustomDataType.PShopItem> ();
		
		
		public KingHegemonyShopInfoMsg_155_12()
		{
		}
		
		/// <summary>
		/// 155*256 + 12 = 39692.
		/// </summary>
		public static int getCode()
		{
			return 39692;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// type comes before times, the reverse of KingHegemonyRefreshShopMsg_155_16. The item
			// list is last.
			this.type = proto_util.readUByte(msdata);
			this.times = proto_util.readUByte(msdata);
			PCustomDataType.PShopItem.readLoop(msdata, this.items);
		}
	}
}
