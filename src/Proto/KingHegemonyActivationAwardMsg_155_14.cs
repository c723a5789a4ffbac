/*
 * Decodes a reply with a result code and a lattice number, read in that order by read.
 */
namespace Proto
{
	using System.IO;
	
	public class KingHegemonyActivationAwardMsg_155_14
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		/// <summary>
		/// 格子号
		/// </summary>
		public ushort latticeNumber;
		
		
		public KingHegemonyActivationAwardMsg_155_14()
		{
		}
		
		public static int getCode()
		{
			return 39694;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// Both fields are ushort, so a swapped order would go undetected.
			this.code = proto_util.readUShort(msdata);
			this.latticeNumber = proto_util.readUShort(msdata);
		}
	}
}
