/*
 * Decodes a worship reply that carries nothing but a result code, which read takes as one unsigned
 * short.
 */
namespace Proto
{
	using System.IO;
	
	public class KingHegemonyWorshipMsg_155_3
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		
		
		public KingHegemonyWorshipMsg_155_3()
		{
		}
		
		public static int getCode()
		{
			return 39683;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
		}
	}
}
