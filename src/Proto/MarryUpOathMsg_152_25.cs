namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38937
	/// 所在文件 MarryUpOathMsg_152_25.cs
	/// 婚恋升级 誓言宣誓
	/// </summary>
	public class MarryUpOathMsg_152_25 : BaseProto
	{
		/// <summary>
		/// 操作结果见7/255
		/// </summary>
		public ushort code;
		
		
		public MarryUpOathMsg_152_25()
		{
		}
		
		/// <summary>
		/// 152*256 + 25 = 38937.
		/// </summary>
		public static int getCode()
		{
			return 38937;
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
