namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38918
	/// 所在文件 MarryUpDivorceMsg_152_6.cs
	/// 婚恋升级 离婚
	/// </summary>
	public class MarryUpDivorceMsg_152_6 : BaseProto
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		
		
		public MarryUpDivorceMsg_152_6()
		{
		}
		
		/// <summary>
		/// 152*256 + 6 = 38918.
		/// </summary>
		public static int getCode()
		{
			return 38918;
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
