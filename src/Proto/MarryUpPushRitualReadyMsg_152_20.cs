namespace Proto
{
	using System;
	using System.IO;

	/// <summary>
	/// 协议码:38932
	/// 所在文件 MarryUpPushRitualReadyMsg_152_20.cs
	/// 婚恋升级 婚礼仪式准备推送
	/// </summary>
	public class MarryUpPushRitualReadyMsg_152_20 : BaseProto
	{
		/// <summary>
		/// 恋人ID
		/// </summary>
		public ulong loveId;
		/// <summary>
		/// 恋人昵称
		/// </summary>
		public string loveName = String.Empty;
		
		
		public MarryUpPushRitualReadyMsg_152_20()
		{
		}
		
		/// <summary>
		/// 152*256 + 20 = 38932.
		/// </summary>
		public static int getCode()
		{
			return 38932;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// This push has no result code, and the partner id comes first.
			this.loveId = proto_util.readULong(msdata);
			this.loveName = proto_util.readString(msdata);
		}
	}
}
