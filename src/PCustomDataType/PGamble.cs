/*
 * Serializes a record that mixes scalars with three lists: a signed expire, id, a list of
 * PGambleLog entries, type, price, then two lists of unsigned integers. Each list is read and
 * written in the same slot by matching loop helpers, so nested PGambleLog items, with their own
 * PGoodsSimple lists, sit inline between id and type.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGamble : BaseProto
	{
		public int expire;
		public uint id;
		public List<PGambleLog> log = new List<PGambleLog>();
		public uint type;
		public uint price;
		public List<uint> treasureReward = new List<uint>();
		public List<uint> lastReward = new List<uint>();
		
		public PGamble()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			expire = proto_util.readInt(msdata);
			id = proto_util.readUInt(msdata);
			PGambleLog.readLoop(msdata, log);
			type = proto_util.readUInt(msdata);
			price = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, treasureReward);
			proto_util.readLoopUInt(msdata, lastReward);
		}
		
		public void write( MemoryStream msdata )
		{
			// expire is signed; the uint cast keeps its bits, so a value such as -1 goes out as
			// 4294967295.
			proto_util.writeUInt(msdata, (uint)expire);
			proto_util.writeUInt(msdata, id);
			PGambleLog.writeLoop(msdata, log);
			proto_util.writeUInt(msdata, type);
			proto_util.writeUInt(msdata, price);
			proto_util.writeLoopUInt(msdata, treasureReward);
			proto_util.writeLoopUInt(msdata, lastReward);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGamble> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGamble _v = new PGamble();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGamble> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGamble _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
