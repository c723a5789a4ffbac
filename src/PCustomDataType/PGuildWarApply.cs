/*
 * Encodes and decodes a guild war application entry of a signed pos, a name string and fightPoint,
 * with lists framed by a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGuildWarApply : BaseProto
	{
		public int pos;
		public string name = string.Empty;
		public uint fightPoint;
		
		public PGuildWarApply()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			pos = proto_util.readInt(msdata);
			name = proto_util.readString(msdata);
			fightPoint = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			// pos is signed but is written via writeUInt. The cast keeps its bits, so -1 goes out
			// as 4294967295, and read takes it back with readInt.
			proto_util.writeUInt(msdata, (uint)pos);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, fightPoint);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGuildWarApply> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGuildWarApply _v = new PGuildWarApply();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGuildWarApply> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildWarApply _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
