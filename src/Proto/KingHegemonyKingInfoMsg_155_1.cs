/*
 * Decodes king information. read takes a result code, a popularity value, a one-byte worship flag,
 * then a list of PRoleSurfaceInfo entries, in that order.
 */
namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	public class KingHegemonyKingInfoMsg_155_1
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		/// <summary>
		/// 返回人气值
		/// </summary>
		public ushort popularity;
		/// <summary>
		/// 是否膜拜
		/// </summary>
		public byte isWorship;
		/// <summary>
		///  [P#54]
		/// </summary>
		public List<PCustomDataType.PRoleSurfaceInfo> surfaceInfo = new List<PCustomDataType.PRoleSurfaceInfo> ();
		
		
		public KingHegemonyKingInfoMsg_155_1()
		{
		}
		
		public static int getCode()
		{
			return 39681;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			this.popularity = proto_util.readUShort(msdata);
			// isWorship is stored as a raw byte, not a bool, and the shown code does not interpret
			// its values.
			this.isWorship = proto_util.readUByte(msdata);
			PCustomDataType.PRoleSurfaceInfo.readLoop(msdata, this.surfaceInfo);
		}
	}
}
