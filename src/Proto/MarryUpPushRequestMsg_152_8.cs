namespace Proto
{
	using System;
	using System.IO;

	/// <summary>
	/// 协议码:38920
	/// 所在文件 MarryUpPushRequestMsg_152_8.cs
	/// 婚恋升级 求婚/求婚信息（推送）
	/// </summary>
	public class MarryUpPushRequestMsg_152_8 : BaseProto
	{
		/// <summary>
		/// 求婚/求婚信息类型 1求婚 2求婚
		/// </summary>
		public byte type;
		/// <summary>
		/// 角色ID
		/// </summary>
		public ulong roleId;
		/// <summary>
		/// 昵称
		/// </summary>
		public string name = String.Empty;
		/// <summary>
		/// 转生
		/// </summary>
		public byte turnLvl;
		/// <summary>
		/// 自定义头像
		/// </summary>
		public string customIcon = String.Empty;
		
		
		public MarryUpPushRequestMsg_152_8()
		{
		}
		
		/// <summary>
		/// 152*256 + 8 = 38920.
		/// </summary>
		public static int getCode()
		{
			return 38920;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.type = proto_util.readUByte(msdata);
			this.roleId = proto_util.readULong(msdata);
			this.name = proto_util.readString(msdata);
			// turnLvl is a single byte here, while MarryUpBarrageMsg_152_23 reads it as 8 bytes.
			// The two fields are not interchangeable on the wire.
			this.turnLvl = proto_util.readUByte(msdata);
			this.customIcon = proto_util.readString(msdata);
		}
	}
}
