/*
 * Decodes message 160/1 as seven fixed fields: a signed int buyTimes first, then six uints, namely
 * minerLevel, digMaxTimes, digRemainTimes, pillageMaxTimes, pillageRemainTimes and minerWish.
 * buyTimes is the only field read with readInt, and pillageRemainTimes also appears in 160/6.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MiningWarInfoMsg_160_1 : BaseProto
	{
		public int buyTimes;
		public uint minerLevel;
		public uint digMaxTimes;
		public uint digRemainTimes;
		public uint pillageMaxTimes;
		public uint pillageRemainTimes;
		public uint minerWish;
		
		public MiningWarInfoMsg_160_1()
		{
		}
		
		/// <summary>
		/// 160*256 + 1 = 40961.
		/// </summary>
		public static int getCode()
		{
			return 40961;
		}

		public void read(MemoryStream msdata)
		{
			this.buyTimes = proto_util.readInt(msdata);
			this.minerLevel = proto_util.readUInt(msdata);
			this.digMaxTimes = proto_util.readUInt(msdata);
			this.digRemainTimes = proto_util.readUInt(msdata);
			this.pillageMaxTimes = proto_util.readUInt(msdata);
			this.pillageRemainTimes = proto_util.readUInt(msdata);
			this.minerWish = proto_util.readUInt(msdata);
		}
	}
}
