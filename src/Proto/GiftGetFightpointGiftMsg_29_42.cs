/*
 * Decodes a reply made of a 16-bit code followed by an unsigned 32-bit type, consumed in that
 * order as each read advances the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetFightpointGiftMsg_29_42 : BaseProto
	{
		public ushort code;
		public uint type;
		
		public GiftGetFightpointGiftMsg_29_42()
		{
		}
		
		/// <summary>
		/// 29*256 + 42 = 7466.
		/// </summary>
		public static int getCode()
		{
			return 7466;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.type = proto_util.readUInt(msdata);
		}
	}
}
