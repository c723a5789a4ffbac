namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38921
	/// 所在文件 MarryUpPushAnwserMsg_152_9.cs
	/// 婚恋升级 红娘回应（推送）
	/// </summary>
	public class MarryUpPushAnwserMsg_152_9 : BaseProto
	{
		/// <summary>
		/// 回应类型 1求婚
		/// </summary>
		public byte type;
		/// <summary>
		/// 是否同意
		/// </summary>
		public bool isAgree;
		/// <summary>
		/// 是否是求婚者 isActor：1求婚者 0被求婚者
		/// </summary>
		public bool isActor;
		/// <summary>
		/// 【求婚者/被求婚者】 [P#3]
		/// </summary>
		public PCustomDataType.PMapRole role = new PCustomDataType.PMapRole ();
		
		
		public MarryUpPushAnwserMsg_152_9()
		{
		}
		
		/// <summary>
		/// 152*256 + 9 = 38921.
		/// </summary>
		public static int getCode()
		{
			return 38921;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.type = proto_util.readUByte(msdata);
			this.isAgree = proto_util.readBool(msdata);
			this.isActor = proto_util.readBool(msdata);
			// role is read in place into the instance created by the field initialiser, and it is
			// the last field in the message.
			this.role.read(msdata);			
		}
	}
}
