/*
 * Decodes a reply whose only payload is a result code, which read takes as one unsigned short.
 */
namespace Proto
{
	using System.IO;
	
	public class KingHegemonyAssaultMsg_155_7
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		
		
		public KingHegemonyAssaultMsg_155_7()
		{
		}
		
		public static int getCode()
		{
			return 39687;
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
