namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38936
	/// 所在文件 MarryUpRemindMsg_152_24.cs
	/// 婚恋升级 点击仪式会场提醒按钮响应
	/// </summary>
	public class MarryUpRemindMsg_152_24 : BaseProto
	{
		
		
		
		
		/// <summary>
		/// This message carries no payload; the protocol code alone signals the response.
		/// </summary>
		public MarryUpRemindMsg_152_24()
		{
		}
		
		/// <summary>
		/// 152*256 + 24 = 38936.
		/// </summary>
		public static int getCode()
		{
			return 38936;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
		}
	}
}
