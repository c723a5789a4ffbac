/*
 * Serializes a ring record: experience, a ushort level, an id and two oath strings. The strings
 * travel as oathB then oathA, and read and write both keep that order. readLoop and writeLoop
 * frame lists with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PWeddingRing : BaseProto
	{
		public uint exp;
		public ushort level;
		public uint id;
		public string oathB = string.Empty;
		public string oathA = string.Empty;
		
		public PWeddingRing()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			exp = proto_util.readUInt(msdata);
			// level uses the ushort reader and writer while its neighbours use the uint ones;
			// changing either side alone would misalign every later field.
			level = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			oathB = proto_util.readString(msdata);
			oathA = proto_util.readString(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, exp);
			proto_util.writeUShort(msdata, level);
			proto_util.writeUInt(msdata, id);
			proto_util.writeString(msdata, oathB);
			proto_util.writeString(msdata, oathA);
		}
		
		public static void readLoop( MemoryStream msdata, List<PWeddingRing> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PWeddingRing _v = new PWeddingRing();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PWeddingRing> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWeddingRing _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
