namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:39170
	/// 所在文件 DeedBuyMsg_153_2.cs
	/// 军功购买经验
	/// </summary>
	public class DeedBuyMsg_153_2 : BaseProto
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		/// <summary>
		/// 成长卡id
		/// </summary>
		public uint id;
		/// <summary>
		/// 有效期
		/// </summary>
		public uint expire;
		
		
		public DeedBuyMsg_153_2()
		{
		}
		
		/// <summary>
		/// 153*256 + 2 = 39170.
		/// </summary>
		public static int getCode()
		{
			return 39170;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			// id and expire have the same layout as the last two fields of DeedInfoMsg_153_1.
			this.id = proto_util.readUInt(msdata);
			this.expire = proto_util.readUInt(msdata);
		}
	}
}
