/*
 * Decodes a reply made of a 16-bit code followed by a one-byte type. read consumes them in that
 * order from the current stream position.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftBuyNewServGiftMsg_29_140 : BaseProto
	{
		public ushort code;
		public byte type;
		
		public GiftBuyNewServGiftMsg_29_140()
		{
		}
		
		/// <summary>
		/// 29*256 + 140 = 7564.
		/// </summary>
		public static int getCode()
		{
			return 7564;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.type = proto_util.readUByte(msdata);
		}
	}
}
