/*
 * Has no fields: read consumes no bytes and leaves the stream position where it was; getCode
 * returns 13314.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FlowerCharmMsg_52_2 : BaseProto
	{
		
		public FlowerCharmMsg_52_2()
		{
		}
		
		/// <summary>
		/// 52*256 + 2 = 13314.
		/// </summary>
		public static int getCode()
		{
			return 13314;
		}

		public void read(MemoryStream msdata)
		{
		}
	}
}
