/*
 * Decodes one code read as a signed int; read takes nothing else, and code is 0 until read is
 * called.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FlowerPresentMsg_52_3 : BaseProto
	{
		public int code;
		
		public FlowerPresentMsg_52_3()
		{
		}
		
		/// <summary>
		/// 52*256 + 3 = 13315.
		/// </summary>
		public static int getCode()
		{
			return 13315;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readInt(msdata);
		}
	}
}
