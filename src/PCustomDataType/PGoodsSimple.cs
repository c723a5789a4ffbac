/*
 * Encodes a compact item entry, count and id as unsigned integers followed by a bind byte, either
 * singly or as a short-counted list nested in other records.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGoodsSimple : BaseProto
	{
		public uint count;
		public uint id;
		public byte bind;
		
		public PGoodsSimple()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			count = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
			// bind must be read with readUByte to match writeUByte on the write side; any other
			// reader would misalign the fields that follow.
			bind = proto_util.readUByte(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, count);
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, bind);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGoodsSimple> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGoodsSimple _v = new PGoodsSimple();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGoodsSimple> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGoodsSimple _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
