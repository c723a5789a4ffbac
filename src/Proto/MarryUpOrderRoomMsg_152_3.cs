namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38915
	/// 所在文件 MarryUpOrderRoomMsg_152_3.cs
	/// 婚恋升级 预约房间
	/// </summary>
	public class MarryUpOrderRoomMsg_152_3 : BaseProto
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		/// <summary>
		/// 房间ID
		/// </summary>
		public ushort roomId;
		
		
		public MarryUpOrderRoomMsg_152_3()
		{
		}
		
		/// <summary>
		/// 152*256 + 3 = 38915.
		/// </summary>
		public static int getCode()
		{
			return 38915;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			// roomId follows the result code.
			this.roomId = proto_util.readUShort(msdata);
		}
	}
}
