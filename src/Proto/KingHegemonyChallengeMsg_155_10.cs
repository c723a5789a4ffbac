namespace Proto
{
	using System.IO;
	
	public class KingHegemonyChallengeMsg_155_10
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		/// <summary>
		/// 通知cd时间
		/// </summary>
		public uint cd;
		/// <summary>
		/// 自己目前得人气值
		/// </summary>
		public ushort oneselfPopu;
		/// <summary>
		/// 挑战结果   1 成功   2 失败
		/// </summary>
		public byte result;
		
		
		public KingHegemonyChallengeMsg_155_10()
		{
		}
		
		/// <summary>
		/// 155*256 + 10 = 39690.
		/// </summary>
		public static int getCode()
		{
			return 39690;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			// cd is a uint and oneselfPopu a ushort. The result byte comes last.
			this.cd = proto_util.readUInt(msdata);
			this.oneselfPopu = proto_util.readUShort(msdata);
			this.result = proto_util.readUByte(msdata);
		}
	}
}
