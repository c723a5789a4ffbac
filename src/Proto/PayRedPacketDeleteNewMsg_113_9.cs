/*
 * Message 28937 has no fields, and read leaves the stream untouched.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayRedPacketDeleteNewMsg_113_9 : BaseProto
	{
		
		public PayRedPacketDeleteNewMsg_113_9()
		{
		}
		
		/// <summary>
		/// 113*256 + 9 = 28937.
		/// </summary>
		public static int getCode()
		{
			return 28937;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
