namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38952
	/// 所在文件 MarryUpMarryAmpMsg_152_40.cs
	/// 婚恋升级 红娘之眼
	/// </summary>
	public class MarryUpMarryAmpMsg_152_40 : BaseProto
	{
		/// <summary>
		/// 操作 见7/255
		/// </summary>
		public ushort code;
		/// <summary>
		/// 0代表四大国 1-50 婚礼现场
		/// </summary>
		public uint mapId;
		
		
		public MarryUpMarryAmpMsg_152_40()
		{
		}
		
		/// <summary>
		/// 152*256 + 40 = 38952.
		/// </summary>
		public static int getCode()
		{
			return 38952;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			this.mapId = proto_util.readUInt(msdata);
		}
	}
}
