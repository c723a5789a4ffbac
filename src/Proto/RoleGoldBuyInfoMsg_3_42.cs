/*
 * Decodes message 3-42 into five unsigned 32-bit values: batchDiam, diam, gold, remainTimes and
 * times, in that fixed order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class RoleGoldBuyInfoMsg_3_42 : BaseProto
	{
		public uint batchDiam;
		public uint diam;
		public uint gold;
		public uint remainTimes;
		public uint times;
		
		public RoleGoldBuyInfoMsg_3_42()
		{
		}
		
		/// <summary>
		/// 3*256 + 42 = 810.
		/// </summary>
		public static int getCode()
		{
			return 810;
		}

		public void read(MemoryStream msdata)
		{
			// All five fields are the same width, so a change in their order would not fail but
			// would silently swap values between them.
			this.batchDiam = proto_util.readUInt(msdata);
			this.diam = proto_util.readUInt(msdata);
			this.gold = proto_util.readUInt(msdata);
			this.remainTimes = proto_util.readUInt(msdata);
			this.times = proto_util.readUInt(msdata);
		}
	}
}
