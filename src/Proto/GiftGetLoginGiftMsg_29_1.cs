/*
 * Decodes a reply made of a 16-bit code followed by a one-byte day. Because it is a single byte,
 * day is limited to 0 through 255.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetLoginGiftMsg_29_1 : BaseProto
	{
		public ushort code;
		public byte day;
		
		public GiftGetLoginGiftMsg_29_1()
		{
		}
		
		/// <summary>
		/// 29*256 + 1 = 7425.
		/// </summary>
		public static int getCode()
		{
			return 7425;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.day = proto_util.readUByte(msdata);
		}
	}
}
