namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38923
	/// 所在文件 MarryUpCancelOrderMsg_152_11.cs
	/// 婚恋升级 取消预约
	/// </summary>
	public class MarryUpCancelOrderMsg_152_11 : BaseProto
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		
		
		public MarryUpCancelOrderMsg_152_11()
		{
		}
		
		/// <summary>
		/// 152*256 + 11 = 38923.
		/// </summary>
		public static int getCode()
		{
			return 38923;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// The reply carries only the result code.
			this.code = proto_util.readUShort(msdata);
		}
	}
}
