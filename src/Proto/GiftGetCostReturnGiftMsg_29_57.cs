/*
 * Decodes a reply that holds just an unsigned 16-bit code, read from the stream in one call.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetCostReturnGiftMsg_29_57 : BaseProto
	{
		public ushort code;
		
		public GiftGetCostReturnGiftMsg_29_57()
		{
		}
		
		/// <summary>
		/// 29*256 + 57 = 7481.
		/// </summary>
		public static int getCode()
		{
			return 7481;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
