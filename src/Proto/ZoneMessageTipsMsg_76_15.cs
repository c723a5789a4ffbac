/*
 * Represents message 76_15, which has no body: read consumes nothing and there are no fields.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneMessageTipsMsg_76_15 : BaseProto
	{
		
		public ZoneMessageTipsMsg_76_15()
		{
		}
		
		/// <summary>
		/// 76*256 + 15 = 19471.
		/// </summary>
		public static int getCode()
		{
			return 19471;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
