namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38929
	/// 所在文件 MarryUpHotUpdateMsg_152_17.cs
	/// 婚恋升级 热度更新
	/// </summary>
	public class MarryUpHotUpdateMsg_152_17 : BaseProto
	{
		/// <summary>
		/// 热度值
		/// </summary>
		public uint hot;
		
		
		public MarryUpHotUpdateMsg_152_17()
		{
		}
		
		/// <summary>
		/// 152*256 + 17 = 38929.
		/// </summary>
		public static int getCode()
		{
			return 38929;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// The heat value is the only field and is read as a uint.
			this.hot = proto_util.readUInt(msdata);
		}
	}
}
