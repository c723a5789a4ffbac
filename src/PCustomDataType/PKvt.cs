/*
 * Carries three unsigned 32-bit values and moves them to and from a byte stream. read and write
 * handle the fields in one fixed order: key, val, then type. The loop methods frame a list with a
 * 16-bit count ahead of its elements, and readLoop appends to the list it is given rather than
 * replacing it.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PKvt : BaseProto
	{
		public uint key;
		public uint val;
		public uint type;
		
		public PKvt()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			key = proto_util.readUInt(msdata);
			val = proto_util.readUInt(msdata);
			type = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, key);
			proto_util.writeUInt(msdata, val);
			proto_util.writeUInt(msdata, type);
		}
		
		public static void readLoop( MemoryStream msdata, List<PKvt> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PKvt _v = new PKvt();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PKvt> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PKvt _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
