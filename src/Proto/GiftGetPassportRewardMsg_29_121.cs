/*
 * Decodes a reply made of a 16-bit code followed by two unsigned 32-bit values, actId and id.
 * Their meaning on the wire depends entirely on the read order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetPassportRewardMsg_29_121 : BaseProto
	{
		public ushort code;
		public uint actId;
		public uint id;
		
		public GiftGetPassportRewardMsg_29_121()
		{
		}
		
		/// <summary>
		/// 29*256 + 121 = 7545.
		/// </summary>
		public static int getCode()
		{
			return 7545;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.actId = proto_util.readUInt(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
