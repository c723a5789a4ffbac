/*
 * Decodes a notice of a prop ID, read as an unsigned short, followed by its total as an unsigned
 * int, in that wire order.
 */
namespace Proto
{
	using System.IO;
	
	public class KingHegemonyGainPropMsg_155_15
	{
		/// <summary>
		/// 道具ID
		/// </summary>
		public ushort id;
		/// <summary>
		/// 总数
		/// </summary>
		public uint sum;
		
		
		public KingHegemonyGainPropMsg_155_15()
		{
		}
		
		public static int getCode()
		{
			return 39695;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.id = proto_util.readUShort(msdata);
			this.sum = proto_util.readUInt(msdata);
		}
	}
}
