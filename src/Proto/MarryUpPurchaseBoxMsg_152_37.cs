namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38949
	/// 所在文件 MarryUpPurchaseBoxMsg_152_37.cs
	/// 婚恋升级 购买水晶箱
	/// </summary>
	public class MarryUpPurchaseBoxMsg_152_37 : BaseProto
	{
		/// <summary>
		/// 操作结果见7/255
		/// </summary>
		public ushort code;
		/// <summary>
		/// <![CDATA[购买方式:1:绑元; 2:元宝(绑元不足就会使用元宝)]]>
		/// </summary>
		public byte way;
		
		
		public MarryUpPurchaseBoxMsg_152_37()
		{
		}
		
		/// <summary>
		/// 152*256 + 37 = 38949.
		/// </summary>
		public static int getCode()
		{
			return 38949;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			// way is one byte read after the code.
			this.way = proto_util.readUByte(msdata);
		}
	}
}
