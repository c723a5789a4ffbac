/*
 * Decodes a reply made of a single unsigned 16-bit code, read from the current stream position.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftBuyHundredMsg_29_73 : BaseProto
	{
		public ushort code;
		
		public GiftBuyHundredMsg_29_73()
		{
		}
		
		/// <summary>
		/// 29*256 + 73 = 7497.
		/// </summary>
		public static int getCode()
		{
			return 7497;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
