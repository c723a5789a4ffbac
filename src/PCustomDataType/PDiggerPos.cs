/*
 * Converts a record of four unsigned integers (goods, mapId, x, y) to and from a MemoryStream
 * through proto_util, and frames lists of these records as a short count followed by each record's
 * fields.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PDiggerPos : BaseProto
	{
		public uint goods;
		public uint mapId;
		public uint x;
		public uint y;
		
		public PDiggerPos()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			// The field order here must mirror write exactly; the stream carries no field tags, so
			// swapping two lines misaligns every later value.
			goods = proto_util.readUInt(msdata);
			mapId = proto_util.readUInt(msdata);
			x = proto_util.readUInt(msdata);
			y = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, goods);
			proto_util.writeUInt(msdata, mapId);
			proto_util.writeUInt(msdata, x);
			proto_util.writeUInt(msdata, y);
		}
		
		public static void readLoop( MemoryStream msdata, List<PDiggerPos> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PDiggerPos _v = new PDiggerPos();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PDiggerPos> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PDiggerPos _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
