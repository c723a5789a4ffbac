/*
 * Message 28929 has no fields, and read leaves the stream untouched.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayRedPacketGuildNoticeMsg_113_1 : BaseProto
	{
		
		public PayRedPacketGuildNoticeMsg_113_1()
		{
		}
		
		/// <summary>
		/// 113*256 + 1 = 28929.
		/// </summary>
		public static int getCode()
		{
			return 28929;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
