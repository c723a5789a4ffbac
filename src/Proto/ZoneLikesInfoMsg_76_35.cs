/*
 * Represents message 76_35, which has no body: read consumes nothing and there are no fields.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneLikesInfoMsg_76_35 : BaseProto
	{
		
		public ZoneLikesInfoMsg_76_35()
		{
		}
		
		/// <summary>
		/// 76*256 + 35 = 19491.
		/// </summary>
		public static int getCode()
		{
			return 19491;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
