/*
 * Decodes a reply holding a result code and an inspire value, both unsigned shorts read in
 * declaration order.
 */
namespace Proto
{
	using System.IO;
	
	public class KingHegemonyInspireMsg_155_6
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		/// <summary>
		/// 鼓舞信息
		/// </summary>
		public ushort inspire;
		
		
		public KingHegemonyInspireMsg_155_6()
		{
		}
		
		public static int getCode()
		{
			return 39686;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			// Read second, starting where the code read left the stream.
			this.inspire = proto_util.readUShort(msdata);
		}
	}
}
