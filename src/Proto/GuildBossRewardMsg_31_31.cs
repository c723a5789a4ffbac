/*
 * Decodes message 7967: read takes three uints in sequence, goldReward, myDamge and
 * restEnterTimes. Each call starts where the previous one stopped, so their order is fixed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildBossRewardMsg_31_31 : BaseProto
	{
		public uint goldReward;
		public uint myDamge;
		public uint restEnterTimes;
		
		public GuildBossRewardMsg_31_31()
		{
		}
		
		/// <summary>
		/// 31*256 + 31 = 7967.
		/// </summary>
		public static int getCode()
		{
			return 7967;
		}

		public void read(MemoryStream msdata)
		{
			this.goldReward = proto_util.readUInt(msdata);
			this.myDamge = proto_util.readUInt(msdata);
			this.restEnterTimes = proto_util.readUInt(msdata);
		}
	}
}
