/*
 * Message 28932 has no fields, and read leaves the stream untouched.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayRedPacketNewMsg_113_4 : BaseProto
	{
		
		public PayRedPacketNewMsg_113_4()
		{
		}
		
		/// <summary>
		/// 113*256 + 4 = 28932.
		/// </summary>
		public static int getCode()
		{
			return 28932;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
