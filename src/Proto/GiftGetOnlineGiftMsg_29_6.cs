/*
 * Decodes a reply made of an unsigned 16-bit code followed by a one-byte type, read in that order
 * from the current stream position.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetOnlineGiftMsg_29_6 : BaseProto
	{
		public ushort code;
		public byte type;
		
		public GiftGetOnlineGiftMsg_29_6()
		{
		}
		
		/// <summary>
		/// 29*256 + 6 = 7430.
		/// </summary>
		public static int getCode()
		{
			return 7430;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.type = proto_util.readUByte(msdata);
		}
	}
}
