namespace Proto
{
	using System.IO;
	
	public class KingHegemonyBuyShopGoodsMsg_155_13
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		/// <summary>
		/// 商店类型： 1 军需处 3 目标物 (2019-08-13取消)
		/// </summary>
		public byte type;
		/// <summary>
		/// 商品位置
		/// </summary>
		public byte pos;
		/// <summary>
		/// 购买数量
		/// </summary>
		public byte count;
		
		
		public KingHegemonyBuyShopGoodsMsg_155_13()
		{
		}
		
		/// <summary>
		/// 155*256 + 13 = 39693.
		/// </summary>
		public static int getCode()
		{
			return 39693;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			// type, pos and count are one byte each, read in that order after the code.
			this.type = proto_util.readUByte(msdata);
			this.pos = proto_util.readUByte(msdata);
			this.count = proto_util.readUByte(msdata);
		}
	}
}
