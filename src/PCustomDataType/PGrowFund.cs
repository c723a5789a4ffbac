/*
 * Serializes a fund entry: a signed page, a state byte, a nested PGoodsSimple reward list, type,
 * max and a ushort id. The reward list sits between state and type, so its length decides where
 * the later scalars begin.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGrowFund : BaseProto
	{
		public int page;
		public byte state;
		public List<PGoodsSimple> reward = new List<PGoodsSimple>();
		public uint type;
		public uint max;
		public ushort id;
		
		public PGrowFund()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			page = proto_util.readInt(msdata);
			state = proto_util.readUByte(msdata);
			PGoodsSimple.readLoop(msdata, reward);
			type = proto_util.readUInt(msdata);
			max = proto_util.readUInt(msdata);
			id = proto_util.readUShort(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			// page is signed; casting it to uint keeps its bits, so -1 goes out as 4294967295.
			proto_util.writeUInt(msdata, (uint)page);
			proto_util.writeUByte(msdata, state);
			PGoodsSimple.writeLoop(msdata, reward);
			proto_util.writeUInt(msdata, type);
			proto_util.writeUInt(msdata, max);
			proto_util.writeUShort(msdata, id);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGrowFund> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGrowFund _v = new PGrowFund();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGrowFund> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGrowFund _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
