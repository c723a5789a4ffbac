/*
 * Serializes a name string followed by a one-byte subType to and from a MemoryStream. Because the
 * string comes first and has variable length, subType is read from wherever readString leaves the
 * position, so the two calls in read must stay in write's order.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PSubTypeInfo : BaseProto
	{
		public string name = string.Empty;
		public byte subType;
		
		public PSubTypeInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			name = proto_util.readString(msdata);
			subType = proto_util.readUByte(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, subType);
		}
		
		public static void readLoop( MemoryStream msdata, List<PSubTypeInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PSubTypeInfo _v = new PSubTypeInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PSubTypeInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PSubTypeInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
