/*
 * Represents a message with no payload, and read leaves the stream untouched.
 */
namespace Proto
{
	using System.IO;
	
	public class ZorkDoorNoticeMsg_156_5
	{

		public ZorkDoorNoticeMsg_156_5()
		{
		}

		public static int getCode()
		{
			return 39941;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{
		}
	}
}
