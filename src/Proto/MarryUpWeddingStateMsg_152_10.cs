namespace Proto
{
	using System;
	using System.IO;

	/// <summary>
	/// 协议码:38922
	/// 所在文件 MarryUpWeddingStateMsg_152_10.cs
	/// 婚恋升级 伴侣婚礼状态变更推送
	/// </summary>
	public class MarryUpWeddingStateMsg_152_10 : BaseProto
	{
		/// <summary>
		/// 伴侣婚礼状态 1伴侣预定婚礼
		/// </summary>
		public byte state;
		/// <summary>
		/// 房间ID
		/// </summary>
		public ushort roomId;
		/// <summary>
		/// A角色ID 求婚方
		/// </summary>
		public ulong aId;
		/// <summary>
		/// A名称
		/// </summary>
		public string aName = String.Empty;
		/// <summary>
		/// A职业
		/// </summary>
		public byte aJob;
		/// <summary>
		/// A等级
		/// </summary>
		public ushort aLvl;
		/// <summary>
		/// A性别
		/// </summary>
		public byte aSex;
		/// <summary>
		/// A自定义头像
		/// </summary>
		public string aCustomIcon = String.Empty;
		/// <summary>
		/// A转生等级
		/// </summary>
		public byte aTurnLvl;
		/// <summary>
		/// B角色ID 被求婚方
		/// </summary>
		public ulong bId;
		/// <summary>
		/// B名称
		/// </summary>
		public string bName = String.Empty;
		/// <summary>
		/// B职业
		/// </summary>
		public byte bJob;
		/// <summary>
		/// B等级
		/// </summary>
		public ushort bLvl;
		/// <summary>
		/// B性别
		/// </summary>
		public byte bSex;
		/// <summary>
		/// B自定义头像
		/// </summary>
		public string bCustomIcon = String.Empty;
		/// <summary>
		/// B转生等级
		/// </summary>
		public byte bTurnLvl;
		/// <summary>
		/// 剩余时间 单位：s
		/// </summary>
		public uint countdown;
		/// <summary>
		/// 婚礼标记，每次离婚都会重新生成，而且结婚后才生成。
		/// </summary>
		public uint marrySeq;
		/// <summary>
		/// 结婚订单类型 1 普通 2 纯爱
		/// </summary>
		public byte orderType;
		/// <summary>
		/// 是否已邀请宾客 0否 1是
		/// </summary>
		public bool haveInvited;
		/// <summary>
		/// 当前举行婚礼地图
		/// </summary>
		public uint mapId;
		
		
		public MarryUpWeddingStateMsg_152_10()
		{
		}
		
		/// <summary>
		/// 152*256 + 10 = 38922.
		/// </summary>
		public static int getCode()
		{
			return 38922;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// The wire order differs from the field declaration order. For each side, job and
			// level come before the name.
			this.state = proto_util.readUByte(msdata);
			this.roomId = proto_util.readUShort(msdata);
			this.aId = proto_util.readULong(msdata);
			// For side A the wire order is id, job, level, name, sex, custom icon, turn level.
			this.aJob = proto_util.readUByte(msdata);
			this.aLvl = proto_util.readUShort(msdata);
			this.aName = proto_util.readString(msdata);
			this.aSex = proto_util.readUByte(msdata);
			this.aCustomIcon = proto_util.readString(msdata);
			this.aTurnLvl = proto_util.readUByte(msdata);
			this.bId = proto_util.readULong(msdata);
			this.bJob = proto_util.readUByte(msdata);
			this.bLvl = proto_util.readUShort(msdata);
			this.bName = proto_util.readString(msdata);
			this.bSex = proto_util.readUByte(msdata);
			// Side B reads the turn level before the custom icon, unlike side A. Changing this
			// order would misread the icon string and every later field.
			this.bTurnLvl = proto_util.readUByte(msdata);
			this.bCustomIcon = proto_util.readString(msdata);
			this.countdown = proto_util.readUInt(msdata);
			this.marrySeq = proto_util.readUInt(msdata);
			this.orderType = proto_util.readUByte(msdata);
			this.haveInvited = proto_util.readBool(msdata);
			this.mapId = proto_util.readUInt(msdata);
		}
	}
}
