/*
 * Reads a ushort code and then two signed ints, remain and remainTimes. readInt is signed, so both
 * values may be negative, unlike the unsigned fields elsewhere.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WildLeaderBuyEnterCountMsg_135_7 : BaseProto
	{
		public ushort code;
		public int remain;
		public int remainTimes;
		
		public WildLeaderBuyEnterCountMsg_135_7()
		{
		}
		
		/// <summary>
		/// 135*256 + 7 = 34567.
		/// </summary>
		public static int getCode()
		{
			return 34567;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.remain = proto_util.readInt(msdata);
			this.remainTimes = proto_util.readInt(msdata);
		}
	}
}
