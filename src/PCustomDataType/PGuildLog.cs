/*
 * Encodes and decodes a guild log entry made of six unsigned ints, and frames lists of entries
 * with a short count. Every field uses the same helper, so swapping two fields in only read or
 * only write would not change the length. It would only put values into the wrong fields.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGuildLog : BaseProto
	{
		public uint time;
		public uint type;
		public uint name1;
		public uint param1;
		public uint name2;
		public uint param2;
		
		public PGuildLog()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			time = proto_util.readUInt(msdata);
			type = proto_util.readUInt(msdata);
			name1 = proto_util.readUInt(msdata);
			param1 = proto_util.readUInt(msdata);
			name2 = proto_util.readUInt(msdata);
			param2 = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, time);
			proto_util.writeUInt(msdata, type);
			proto_util.writeUInt(msdata, name1);
			proto_util.writeUInt(msdata, param1);
			proto_util.writeUInt(msdata, name2);
			proto_util.writeUInt(msdata, param2);
		}
		
		/// <summary>
		/// Adds decoded entries after whatever p already holds, and a zero count leaves p
		/// unchanged.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PGuildLog> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGuildLog _v = new PGuildLog();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGuildLog> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildLog _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
