/*
 * Decodes a reply made of an unsigned 16-bit code followed by an unsigned 32-bit id, consumed in
 * that order as the stream advances.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetLoginActiveMsg_29_110 : BaseProto
	{
		public ushort code;
		public uint id;
		
		public GiftGetLoginActiveMsg_29_110()
		{
		}
		
		/// <summary>
		/// 29*256 + 110 = 7534.
		/// </summary>
		public static int getCode()
		{
			return 7534;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
