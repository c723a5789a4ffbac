/*
 * Decodes message 1297, which carries only a ushort code that read takes from the current position
 * of the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsTidyMsg_5_17 : BaseProto
	{
		public ushort code;
		
		public GoodsTidyMsg_5_17()
		{
		}
		
		/// <summary>
		/// 5*256 + 17 = 1297.
		/// </summary>
		public static int getCode()
		{
			return 1297;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
