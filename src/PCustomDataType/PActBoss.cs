/*
 * Reads and writes one boss entry: its PActBossReward list, bossId, the two kill flags, roleId and
 * name, always in that order. The reward records come first, so a reader must consume all of them
 * before it can reach bossId.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PActBoss : BaseProto
	{
		public List<PActBossReward> rewardInfo = new List<PActBossReward>();
		public ulong bossId;
		public bool pesonalKill;
		public bool servFirstKill;
		public ulong roleId;
		public uint name;
		
		public PActBoss()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			PActBossReward.readLoop(msdata, rewardInfo);
			bossId = proto_util.readULong(msdata);
			pesonalKill = proto_util.readBool(msdata);
			servFirstKill = proto_util.readBool(msdata);
			roleId = proto_util.readULong(msdata);
			name = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			PActBossReward.writeLoop(msdata, rewardInfo);
			proto_util.writeULong(msdata, bossId);
			proto_util.writeBool(msdata, pesonalKill);
			proto_util.writeBool(msdata, servFirstKill);
			proto_util.writeULong(msdata, roleId);
			proto_util.writeUInt(msdata, name);
		}
		
		public static void readLoop( MemoryStream msdata, List<PActBoss> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PActBoss _v = new PActBoss();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PActBoss> p )
		{
			// The list length is written as a short, so lists longer than short.MaxValue don't fit
			// that prefix.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PActBoss _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
