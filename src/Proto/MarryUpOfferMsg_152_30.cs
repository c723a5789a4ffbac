namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38942
	/// 所在文件 MarryUpOfferMsg_152_30.cs
	/// 婚恋升级 结婚贡献提交
	/// </summary>
	public class MarryUpOfferMsg_152_30 : BaseProto
	{
		/// <summary>
		/// 操作结果见7/255
		/// </summary>
		public ushort code;
		
		
		public MarryUpOfferMsg_152_30()
		{
		}
		
		/// <summary>
		/// 152*256 + 30 = 38942.
		/// </summary>
		public static int getCode()
		{
			return 38942;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// Only the result code is sent.
			this.code = proto_util.readUShort(msdata);
		}
	}
}
