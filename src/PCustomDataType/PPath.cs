/*
 * Reads and writes a point record made of two signed coordinates and a state byte on a
 * MemoryStream, in a field order that read and write share. The static loops frame lists of points
 * with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PPath : BaseProto
	{
		public int x;
		public int y;
		public byte state;
		
		public PPath()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			x = proto_util.readInt(msdata);
			y = proto_util.readInt(msdata);
			state = proto_util.readUByte(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			// The cast keeps the bit pattern, so a negative x such as -1 is passed on as
			// 4294967295.
			proto_util.writeUInt(msdata, (uint)x);
			proto_util.writeUInt(msdata, (uint)y);
			proto_util.writeUByte(msdata, state);
		}
		
		public static void readLoop( MemoryStream msdata, List<PPath> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PPath _v = new PPath();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PPath> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPath _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
