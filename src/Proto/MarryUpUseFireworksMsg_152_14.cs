namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38926
	/// 所在文件 MarryUpUseFireworksMsg_152_14.cs
	/// 婚恋升级 使用烟花
	/// </summary>
	public class MarryUpUseFireworksMsg_152_14 : BaseProto
	{
		/// <summary>
		/// 操作结果见7/255
		/// </summary>
		public ushort code;
		/// <summary>
		/// 烟花类型
		/// </summary>
		public byte type;
		/// <summary>
		/// 需要使用的数量 1~5
		/// </summary>
		public byte count;
		/// <summary>
		/// 价格 已经是总价
		/// </summary>
		public ushort price;
		
		
		public MarryUpUseFireworksMsg_152_14()
		{
		}
		
		/// <summary>
		/// 152*256 + 14 = 38926.
		/// </summary>
		public static int getCode()
		{
			return 38926;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			this.type = proto_util.readUByte(msdata);
			this.count = proto_util.readUByte(msdata);
			// price is already the total for count items, so it must not be multiplied by count
			// again.
			this.price = proto_util.readUShort(msdata);
		}
	}
}
