/*
 * Encodes and decodes a record of a string val followed by the signed key and type, and frames
 * lists of them with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PKst : BaseProto
	{
		public string val = string.Empty;
		public int key;
		public int type;
		
		public PKst()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			val = proto_util.readString(msdata);
			key = proto_util.readInt(msdata);
			type = proto_util.readInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, val);
			// Both ints leave through a (uint) cast that keeps their bits, so -1 is written as
			// 4294967295, and read takes them back with readInt.
			proto_util.writeUInt(msdata, (uint)key);
			proto_util.writeUInt(msdata, (uint)type);
		}
		
		public static void readLoop( MemoryStream msdata, List<PKst> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PKst _v = new PKst();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PKst> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PKst _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
