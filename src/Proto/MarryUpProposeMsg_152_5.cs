namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38917
	/// 所在文件 MarryUpProposeMsg_152_5.cs
	/// 婚恋升级 求婚/求婚
	/// </summary>
	public class MarryUpProposeMsg_152_5 : BaseProto
	{
		/// <summary>
		/// 操作结果见7/255
		/// </summary>
		public ushort code;
		/// <summary>
		/// 伴侣角色ID
		/// </summary>
		public ulong roleId;
		
		
		public MarryUpProposeMsg_152_5()
		{
		}
		
		/// <summary>
		/// 152*256 + 5 = 38917.
		/// </summary>
		public static int getCode()
		{
			return 38917;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			// The partner's role id is read as 8 bytes after the code.
			this.roleId = proto_util.readULong(msdata);
		}
	}
}
