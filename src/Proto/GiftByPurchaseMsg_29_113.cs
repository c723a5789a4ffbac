/*
 * Decodes a reply whose only content is an unsigned 16-bit code, read from the stream in one call.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftByPurchaseMsg_29_113 : BaseProto
	{
		public ushort code;
		
		public GiftByPurchaseMsg_29_113()
		{
		}
		
		/// <summary>
		/// 29*256 + 113 = 7537.
		/// </summary>
		public static int getCode()
		{
			return 7537;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
