/*
 * Describes the draw card over message, which has no body. read takes nothing from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DrawCardOverMsg_147_3 : BaseProto
	{
		
		public DrawCardOverMsg_147_3()
		{
		}
		
		/// <summary>
		/// 147*256 + 3 = 37635.
		/// </summary>
		public static int getCode()
		{
			return 37635;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
