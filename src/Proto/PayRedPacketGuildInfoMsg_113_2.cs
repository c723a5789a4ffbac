/*
 * Message 28930 has no fields, and read leaves the stream untouched.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayRedPacketGuildInfoMsg_113_2 : BaseProto
	{
		
		public PayRedPacketGuildInfoMsg_113_2()
		{
		}
		
		/// <summary>
		/// 113*256 + 2 = 28930.
		/// </summary>
		public static int getCode()
		{
			return 28930;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
