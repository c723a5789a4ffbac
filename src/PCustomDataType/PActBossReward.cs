/*
 * Holds one reward slot of a boss entry: state, id and the goods list, serialized in that order.
 * PActBoss reads and writes these records through readLoop and writeLoop, so changing this layout
 * also changes PActBoss's stream.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PActBossReward : BaseProto
	{
		public uint state;
		public uint id;
		public List<PGoodsSimple> reward = new List<PGoodsSimple>();
		
		public PActBossReward()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			state = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
			PGoodsSimple.readLoop(msdata, reward);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, state);
			proto_util.writeUInt(msdata, id);
			PGoodsSimple.writeLoop(msdata, reward);
		}
		
		public static void readLoop( MemoryStream msdata, List<PActBossReward> p )
		{
			// Each record is built fresh and read fully before the next one starts.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PActBossReward _v = new PActBossReward();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PActBossReward> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PActBossReward _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
