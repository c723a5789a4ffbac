namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38916
	/// 所在文件 MarryUpMyBookRoomMsg_152_4.cs
	/// 婚恋升级 我的房间预约信息
	/// </summary>
	public class MarryUpMyBookRoomMsg_152_4 : BaseProto
	{
		/// <summary>
		/// 房间ID，为0 表示未预定
		/// </summary>
		public ushort roomId;
		/// <summary>
		/// 剩余倒计时（秒）
		/// </summary>
		public uint countdown;
		/// <summary>
		/// 是否是预约的婚礼(左下角显示，其他人点击左下角房间信息也是查看这个房间的预约信息).0：false 1：true
		/// </summary>
		public byte isOrder;
		
		
		public MarryUpMyBookRoomMsg_152_4()
		{
		}
		
		/// <summary>
		/// 152*256 + 4 = 38916.
		/// </summary>
		public static int getCode()
		{
			return 38916;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// roomId 0 means no booking, but countdown and isOrder are still read after it.
			this.roomId = proto_util.readUShort(msdata);
			this.countdown = proto_util.readUInt(msdata);
			this.isOrder = proto_util.readUByte(msdata);
		}
	}
}
