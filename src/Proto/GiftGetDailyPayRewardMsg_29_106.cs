/*
 * Decodes a reply made of a 16-bit code and then an unsigned 32-bit diam. read takes them in that
 * order from the current stream position.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetDailyPayRewardMsg_29_106 : BaseProto
	{
		public ushort code;
		public uint diam;
		
		public GiftGetDailyPayRewardMsg_29_106()
		{
		}
		
		/// <summary>
		/// 29*256 + 106 = 7530.
		/// </summary>
		public static int getCode()
		{
			return 7530;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.diam = proto_util.readUInt(msdata);
		}
	}
}
