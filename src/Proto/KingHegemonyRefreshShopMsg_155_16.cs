namespace Proto
{
	using System.IO;
	
	public class KingHegemonyRefreshShopMsg_155_16
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		/// <summary>
		/// 购买次数
		/// </summary>
		public byte times;
		/// <summary>
		/// 商店类型  1 军需处  3 目标物 (2019-08-13取消)
		/// </summary>
		public byte type;
		
		
		public KingHegemonyRefreshShopMsg_155_16()
		{
		}
		
		/// <summary>
		/// 155*256 + 16 = 39696.
		/// </summary>
		public static int getCode()
		{
			return 39696;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			// times precedes type here, the reverse of the order in
			// KingHegemonyShopInfoMsg_155_12.
			this.times = proto_util.readUByte(msdata);
			this.type = proto_util.readUByte(msdata);
		}
	}
}
