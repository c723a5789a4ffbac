namespace Proto
{
	using System;
	using System.IO;

	/// <summary>
	/// 协议码:38947
	/// 所在文件 MarryUpPushPurchaseNumMsg_152_35.cs
	/// 婚恋升级 婚礼现场采购数量推送
	/// </summary>
	public class MarryUpPushPurchaseNumMsg_152_35 : BaseProto
	{
		/// <summary>
		/// 操作结果见7/255
		/// </summary>
		public ushort code;
		/// <summary>
		/// 1:婚礼现场购买超过99个币礼物 2:结婚采购水晶箱
		/// </summary>
		public byte type;
		/// <summary>
		/// 恋人ID
		/// </summary>
		public ulong loveId;
		/// <summary>
		/// 恋人昵称
		/// </summary>
		public string loveName = String.Empty;
		
		
		public MarryUpPushPurchaseNumMsg_152_35()
		{
		}
		
		/// <summary>
		/// 152*256 + 35 = 38947.
		/// </summary>
		public static int getCode()
		{
			return 38947;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			this.type = proto_util.readUByte(msdata);
			this.loveId = proto_util.readULong(msdata);
			// Both type values share this one layout, so the reader never branches on type;
			// loveName is the last field.
			this.loveName = proto_util.readString(msdata);
		}
	}
}
