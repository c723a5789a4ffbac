/*
 * Represents message 76_29, which has no body: read consumes nothing and there are no fields.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneMomentsReadMsg_76_29 : BaseProto
	{
		
		public ZoneMomentsReadMsg_76_29()
		{
		}
		
		/// <summary>
		/// 76*256 + 29 = 19485.
		/// </summary>
		public static int getCode()
		{
			return 19485;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
