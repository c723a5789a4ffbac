/*
 * Decodes a single ushort into code, and read takes nothing else from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SmeltPrefixMsg_14_49 : BaseProto
	{
		public ushort code;
		
		public SmeltPrefixMsg_14_49()
		{
		}
		
		/// <summary>
		/// 14*256 + 49 = 3633.
		/// </summary>
		public static int getCode()
		{
			return 3633;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
