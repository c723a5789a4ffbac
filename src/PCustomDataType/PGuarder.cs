/*
 * Round-trips a record of lvl, a signed pos, id, guarderId and exp through proto_util, and lists
 * of these records behind a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGuarder : BaseProto
	{
		public uint lvl;
		public int pos;
		public uint id;
		public uint guarderId;
		public uint exp;
		
		public PGuarder()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			lvl = proto_util.readUInt(msdata);
			pos = proto_util.readInt(msdata);
			id = proto_util.readUInt(msdata);
			guarderId = proto_util.readUInt(msdata);
			exp = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, lvl);
			// pos is the one signed field; the uint cast keeps its bit pattern, so readInt on the
			// other side gets the same bits back.
			proto_util.writeUInt(msdata, (uint)pos);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, guarderId);
			proto_util.writeUInt(msdata, exp);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGuarder> p )
		{
			// Zero or negative counts skip the loop and leave p unchanged.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGuarder _v = new PGuarder();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGuarder> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuarder _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
