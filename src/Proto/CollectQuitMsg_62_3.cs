/*
 * Describes a collect quit message with an empty body. read takes no bytes from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class CollectQuitMsg_62_3 : BaseProto
	{
		
		public CollectQuitMsg_62_3()
		{
		}
		
		/// <summary>
		/// 62*256 + 3 = 15875.
		/// </summary>
		public static int getCode()
		{
			return 15875;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
