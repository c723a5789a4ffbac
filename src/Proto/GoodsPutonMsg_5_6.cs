/*
 * Decodes message 1286, a body of a single ushort code stored in code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsPutonMsg_5_6 : BaseProto
	{
		public ushort code;
		
		public GoodsPutonMsg_5_6()
		{
		}
		
		/// <summary>
		/// 5*256 + 6 = 1286.
		/// </summary>
		public static int getCode()
		{
			return 1286;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
