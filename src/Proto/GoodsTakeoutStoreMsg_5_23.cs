/*
 * Decodes message 1303: read consumes a single ushort code from the stream and reads nothing after
 * it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsTakeoutStoreMsg_5_23 : BaseProto
	{
		public ushort code;
		
		public GoodsTakeoutStoreMsg_5_23()
		{
		}
		
		/// <summary>
		/// 5*256 + 23 = 1303.
		/// </summary>
		public static int getCode()
		{
			return 1303;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
