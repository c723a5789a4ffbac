/*
 * Decodes message 53/6 as a ushort code followed by a uint id; the order of the two reads must
 * match the order of the fields on the wire.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class LivenessDailyRewardMsg_53_6 : BaseProto
	{
		public ushort code;
		public uint id;
		
		public LivenessDailyRewardMsg_53_6()
		{
		}
		
		/// <summary>
		/// 53*256 + 6 = 13574.
		/// </summary>
		public static int getCode()
		{
			return 13574;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
