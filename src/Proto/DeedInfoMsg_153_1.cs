namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:39169
	/// 所在文件 DeedInfoMsg_153_1.cs
	/// 军功信息
	/// </summary>
	public class DeedInfoMsg_153_1 : BaseProto
	{
		/// <summary>
		/// 活动过期时间
		/// </summary>
		public uint actExpire;
		/// <summary>
		/// 成长卡id
		/// </summary>
		public uint id;
		/// <summary>
		/// 有效期
		/// </summary>
		public uint expire;
		
		
		public DeedInfoMsg_153_1()
		{
		}
		
		/// <summary>
		/// 153*256 + 1 = 39169.
		/// </summary>
		public static int getCode()
		{
			return 39169;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// The activity expiry comes before the growth card id and the card's own expiry.
			this.actExpire = proto_util.readUInt(msdata);
			this.id = proto_util.readUInt(msdata);
			this.expire = proto_util.readUInt(msdata);
		}
	}
}
