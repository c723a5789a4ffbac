/*
 * Decodes a reply made of a 16-bit code followed by a one-byte type, read in that order from the
 * current stream position.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetLevelGiftMsg_29_8 : BaseProto
	{
		public ushort code;
		public byte type;
		
		public GiftGetLevelGiftMsg_29_8()
		{
		}
		
		/// <summary>
		/// 29*256 + 8 = 7432.
		/// </summary>
		public static int getCode()
		{
			return 7432;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.type = proto_util.readUByte(msdata);
		}
	}
}
