/*
 * Decodes one code, read as a signed int rather than the ushort used by several other messages, so
 * negative values are kept.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FlowerCatchFlowerMsg_52_10 : BaseProto
	{
		public int code;
		
		public FlowerCatchFlowerMsg_52_10()
		{
		}
		
		/// <summary>
		/// 52*256 + 10 = 13322.
		/// </summary>
		public static int getCode()
		{
			return 13322;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readInt(msdata);
		}
	}
}
