/*
 * Decodes message 160/16 as uints digMaxTimes and digRemainTimes followed by a signed int
 * buyTimes, matching the signed type buyTimes has in 160/1.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarBuyTimesMsg_160_16 : BaseProto
	{
		public uint digMaxTimes;
		public uint digRemainTimes;
		public int buyTimes;
		
		public MiningWarBuyTimesMsg_160_16()
		{
		}
		
		/// <summary>
		/// 160*256 + 16 = 40976.
		/// </summary>
		public static int getCode()
		{
			return 40976;
		}

		public void read(MemoryStream msdata)
		{
			this.digMaxTimes = proto_util.readUInt(msdata);
			this.digRemainTimes = proto_util.readUInt(msdata);
			this.buyTimes = proto_util.readInt(msdata);
		}
	}
}
