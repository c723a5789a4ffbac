/*
 * Message 11521 has no fields, and read consumes nothing.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayIosVerifyMsg_45_1 : BaseProto
	{
		
		public PayIosVerifyMsg_45_1()
		{
		}
		
		/// <summary>
		/// 45*256 + 1 = 11521.
		/// </summary>
		public static int getCode()
		{
			return 11521;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
