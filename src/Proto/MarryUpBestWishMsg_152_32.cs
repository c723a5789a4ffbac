namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38944
	/// 所在文件 MarryUpBestWishMsg_152_32.cs
	/// 婚恋升级 誓词温暖
	/// </summary>
	public class MarryUpBestWishMsg_152_32 : BaseProto
	{
		/// <summary>
		/// 操作 1成功  3参数错误 33已经使用过了
		/// </summary>
		public ushort code;
		public byte subject;
		
		
		public MarryUpBestWishMsg_152_32()
		{
		}
		
		/// <summary>
		/// 152*256 + 32 = 38944.
		/// </summary>
		public static int getCode()
		{
			return 38944;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// The reply is code (ushort) then subject (byte), in this order.
			this.code = proto_util.readUShort(msdata);
			this.subject = proto_util.readUByte(msdata);
		}
	}
}
