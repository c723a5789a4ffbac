/*
 * Reads signed remain and remainTimes, a uint maxTimes, the PBossSimple list and finally a uint
 * nextRecoverTime.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WildLeaderInfoMsg_135_1 : BaseProto
	{
		public int remain;
		public int remainTimes;
		public uint maxTimes;
		public List<PCustomDataType.PBossSimple> bossInfo = new List<PCustomDataType.PBossSimple>();
		public uint nextRecoverTime;
		
		public WildLeaderInfoMsg_135_1()
		{
		}
		
		/// <summary>
		/// 135*256 + 1 = 34561.
		/// </summary>
		public static int getCode()
		{
			return 34561;
		}

		public void read(MemoryStream msdata)
		{
			this.remain = proto_util.readInt(msdata);
			this.remainTimes = proto_util.readInt(msdata);
			this.maxTimes = proto_util.readUInt(msdata);
			PCustomDataType.PBossSimple.readLoop(msdata, this.bossInfo);
			// nextRecoverTime follows the boss list, so it is decoded correctly only if readLoop
			// consumed exactly the list's bytes.
			this.nextRecoverTime = proto_util.readUInt(msdata);
		}
	}
}
