namespace Proto
{
	using System.IO;

	/// <summary>
	/// 协议码:38934
	/// 所在文件 MarryUpWeddingStartNotifyMsg_152_22.cs
	/// 婚礼开始通知（告知客户端播放音乐 效果类似 69/1）
	/// </summary>
	public class MarryUpWeddingStartNotifyMsg_152_22 : BaseProto
	{
		
		
		
		
		/// <summary>
		/// This message has no payload; the arrival of the code is the whole notice.
		/// </summary>
		public MarryUpWeddingStartNotifyMsg_152_22()
		{
		}
		
		/// <summary>
		/// 152*256 + 22 = 38934.
		/// </summary>
		public static int getCode()
		{
			return 38934;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
		}
	}
}
