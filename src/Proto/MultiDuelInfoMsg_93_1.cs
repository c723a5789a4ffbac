/*
 * Message 23809 has no fields, and read consumes nothing from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MultiDuelInfoMsg_93_1 : BaseProto
	{
		
		public MultiDuelInfoMsg_93_1()
		{
		}
		
		/// <summary>
		/// 93*256 + 1 = 23809.
		/// </summary>
		public static int getCode()
		{
			return 23809;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
