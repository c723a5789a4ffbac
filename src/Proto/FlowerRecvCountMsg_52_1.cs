/*
 * Has no fields: read consumes no bytes and leaves the stream position unchanged; getCode returns
 * 13313.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FlowerRecvCountMsg_52_1 : BaseProto
	{
		
		public FlowerRecvCountMsg_52_1()
		{
		}
		
		/// <summary>
		/// 52*256 + 1 = 13313.
		/// </summary>
		public static int getCode()
		{
			return 13313;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
