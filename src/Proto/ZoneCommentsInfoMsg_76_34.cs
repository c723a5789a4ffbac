/*
 * Represents message 76_34, which has no body: read consumes nothing and the class has no fields.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneCommentsInfoMsg_76_34 : BaseProto
	{
		
		public ZoneCommentsInfoMsg_76_34()
		{
		}
		
		/// <summary>
		/// 76*256 + 34 = 19490.
		/// </summary>
		public static int getCode()
		{
			return 19490;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
