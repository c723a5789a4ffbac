/*
 * Carries no fields: read takes no bytes from the stream, so the position is unchanged afterwards;
 * getCode returns 13317.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FlowerRecvMsgNumMsg_52_5 : BaseProto
	{
		
		public FlowerRecvMsgNumMsg_52_5()
		{
		}
		
		/// <summary>
		/// 52*256 + 5 = 13317.
		/// </summary>
		public static int getCode()
		{
			return 13317;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
