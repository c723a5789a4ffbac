/*
 * Decodes a reply made of a 16-bit code followed by three unsigned 32-bit values: actId, lvl and
 * type. All three have the same width, so only their read order tells them apart.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetPassportLvlRewardMsg_29_123 : BaseProto
	{
		public ushort code;
		public uint actId;
		public uint lvl;
		public uint type;
		
		public GiftGetPassportLvlRewardMsg_29_123()
		{
		}
		
		/// <summary>
		/// 29*256 + 123 = 7547.
		/// </summary>
		public static int getCode()
		{
			return 7547;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.actId = proto_util.readUInt(msdata);
			this.lvl = proto_util.readUInt(msdata);
			this.type = proto_util.readUInt(msdata);
		}
	}
}
