/*
 * Has no fields, and read consumes no bytes, so the stream position is left unchanged.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SmeltPolishSaveMsg_14_12 : BaseProto
	{
		
		public SmeltPolishSaveMsg_14_12()
		{
		}
		
		/// <summary>
		/// 14*256 + 12 = 3596.
		/// </summary>
		public static int getCode()
		{
			return 3596;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
