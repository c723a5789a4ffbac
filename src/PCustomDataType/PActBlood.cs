/*
 * Carries one id, state, max and remain entry with its reward goods, read from and written to a
 * MemoryStream in that fixed order. The reward list is nested through PGoodsSimple's own loop
 * methods, so its count and items sit at the end of each record.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PActBlood : BaseProto
	{
		public uint id;
		public int state;
		public uint max;
		public uint remain;
		public List<PGoodsSimple> reward = new List<PGoodsSimple>();
		
		public PActBlood()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			state = proto_util.readInt(msdata);
			max = proto_util.readUInt(msdata);
			remain = proto_util.readUInt(msdata);
			PGoodsSimple.readLoop(msdata, reward);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, (uint)state);
			proto_util.writeUInt(msdata, max);
			proto_util.writeUInt(msdata, remain);
			PGoodsSimple.writeLoop(msdata, reward);
		}
		
		public static void readLoop( MemoryStream msdata, List<PActBlood> p )
		{
			// Reads a short count, then that many records, appending them to p. p is not cleared
			// first, and a count of 0 or below adds nothing.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PActBlood _v = new PActBlood();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PActBlood> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PActBlood _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
