namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38943
	/// 所在文件 MarryUpPurchaseMsg_152_31.cs
	/// 婚恋升级 订婚戒/结婚戒购买
	/// </summary>
	public class MarryUpPurchaseMsg_152_31 : BaseProto
	{
		/// <summary>
		/// 操作见7/255
		/// </summary>
		public ushort code;
		/// <summary>
		/// <![CDATA[购买方式:1:绑元; 2:元宝(绑元不足就会使用元宝)]]>
		/// </summary>
		public byte way;
		/// <summary>
		/// 购买数量：1~99总
		/// </summary>
		public byte count;
		
		
		public MarryUpPurchaseMsg_152_31()
		{
		}
		
		/// <summary>
		/// 152*256 + 31 = 38943.
		/// </summary>
		public static int getCode()
		{
			return 38943;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			this.way = proto_util.readUByte(msdata);
			// count is one byte, and the documented range 1~99 fits within it.
			this.count = proto_util.readUByte(msdata);
		}
	}
}
