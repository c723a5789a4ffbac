namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38933
	/// 所在文件 MarryUpStartWeddingRitualMsg_152_21.cs
	/// 婚恋升级 开始仪式
	/// </summary>
	public class MarryUpStartWeddingRitualMsg_152_21 : BaseProto
	{
		/// <summary>
		/// 操作结果 33 表示礼仪师未准备
		/// </summary>
		public ushort code;

		public MarryUpStartWeddingRitualMsg_152_21()
		{
		}
		
		/// <summary>
		/// 152*256 + 21 = 38933.
		/// </summary>
		public static int getCode()
		{
			return 38933;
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
