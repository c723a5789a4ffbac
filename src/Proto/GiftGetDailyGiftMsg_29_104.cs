/*
 * Decodes a reply made of a 16-bit code followed by an unsigned 32-bit id, read in that order as
 * the stream advances.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetDailyGiftMsg_29_104 : BaseProto
	{
		public ushort code;
		public uint id;
		
		public GiftGetDailyGiftMsg_29_104()
		{
		}
		
		/// <summary>
		/// 29*256 + 104 = 7528.
		/// </summary>
		public static int getCode()
		{
			return 7528;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
