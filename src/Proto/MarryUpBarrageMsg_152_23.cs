namespace Proto
{
	using System;
	using System.IO;

	/// <summary>
	/// 协议码:38935
	/// 所在文件 MarryUpBarrageMsg_152_23.cs
	/// 婚恋升级 演唱会弹幕
	/// </summary>
	public class MarryUpBarrageMsg_152_23 : BaseProto
	{
		/// <summary>
		/// 操作结果见7/255
		/// </summary>
		public ushort code;
		/// <summary>
		/// 发送者角色ID
		/// </summary>
		public ulong roleId;
		/// <summary>
		/// 发送者名称
		/// </summary>
		public string senderName = String.Empty;
		/// <summary>
		/// 发送者性别
		/// </summary>
		public byte senderSex;
		/// <summary>
		/// 发送者职业
		/// </summary>
		public byte senderJob;
		/// <summary>
		/// 发送者等级
		/// </summary>
		public ushort senderLvl;
		/// <summary>
		/// 发送者VIP等级
		/// </summary>
		public byte senderVip;
		/// <summary>
		/// 发送者自定义头像
		/// </summary>
		public string senderCustomIcon = String.Empty;
		/// <summary>
		/// 发送者的战力
		/// </summary>
		public uint senderFightpoint;
		/// <summary>
		/// 弹幕发送的时间点,用于排序
		/// </summary>
		public uint time;
		/// <summary>
		/// 发送者的转生
		/// </summary>
		public ulong turnLvl;
		/// <summary>
		/// 弹幕信息
		/// </summary>
		public string barrage = String.Empty;
		
		
		public MarryUpBarrageMsg_152_23()
		{
		}
		
		/// <summary>
		/// The protocol code is the module number times 256 plus the sub-id: 152*256 + 23 = 38935.
		/// </summary>
		public static int getCode()
		{
			return 38935;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// Fields must be read in exactly this wire order. Each read advances the stream, so
			// reordering shifts every later field.
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readULong(msdata);
			this.senderName = proto_util.readString(msdata);
			this.senderSex = proto_util.readUByte(msdata);
			this.senderJob = proto_util.readUByte(msdata);
			this.senderLvl = proto_util.readUShort(msdata);
			this.senderVip = proto_util.readUByte(msdata);
			this.senderCustomIcon = proto_util.readString(msdata);
			this.senderFightpoint = proto_util.readUInt(msdata);
			this.time = proto_util.readUInt(msdata);
			// turnLvl is read as an 8-byte value in this message.
			this.turnLvl = proto_util.readULong(msdata);
			this.barrage = proto_util.readString(msdata);
		}
	}
}
