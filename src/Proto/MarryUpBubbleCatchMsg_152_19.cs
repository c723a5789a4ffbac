namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38931
	/// 所在文件 MarryUpBubbleCatchMsg_152_19.cs
	/// 婚恋升级 气泡捕捉
	/// </summary>
	public class MarryUpBubbleCatchMsg_152_19 : BaseProto
	{
		/// <summary>
		/// 操作结果见7/255
		/// </summary>
		public ushort code;
		/// <summary>
		/// 气泡ID
		/// </summary>
		public ushort bubbleId;
		/// <summary>
		/// 气泡数量
		/// </summary>
		public byte bubbleNum;
		
		
		public MarryUpBubbleCatchMsg_152_19()
		{
		}
		
		/// <summary>
		/// 152*256 + 19 = 38931.
		/// </summary>
		public static int getCode()
		{
			return 38931;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			this.bubbleId = proto_util.readUShort(msdata);
			// bubbleNum is one byte, so it holds 0 to 255.
			this.bubbleNum = proto_util.readUByte(msdata);
		}
	}
}
