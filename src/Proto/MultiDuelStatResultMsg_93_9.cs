/*
 * Message 23817 has no fields, and read leaves the stream untouched.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MultiDuelStatResultMsg_93_9 : BaseProto
	{
		
		public MultiDuelStatResultMsg_93_9()
		{
		}
		
		/// <summary>
		/// 93*256 + 9 = 23817.
		/// </summary>
		public static int getCode()
		{
			return 23817;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
