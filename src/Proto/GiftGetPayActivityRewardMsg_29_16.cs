/*
 * Decodes a reply made of a 16-bit code, an unsigned 32-bit id and a one-byte index, read in that
 * order. Because index is one byte, it ranges only from 0 to 255.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetPayActivityRewardMsg_29_16 : BaseProto
	{
		public ushort code;
		public uint id;
		public byte index;
		
		public GiftGetPayActivityRewardMsg_29_16()
		{
		}
		
		/// <summary>
		/// 29*256 + 16 = 7440.
		/// </summary>
		public static int getCode()
		{
			return 7440;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
			this.index = proto_util.readUByte(msdata);
		}
	}
}
