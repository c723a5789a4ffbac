/*
 * Holds one rank row: pos, name, then the data list of uints, all read and written in that fixed
 * order through proto_util.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PActivityRank : BaseProto
	{
		public uint pos;
		public string name = string.Empty;
		public List<uint> data = new List<uint>();
		
		public PActivityRank()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			pos = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			proto_util.readLoopUInt(msdata, data);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, pos);
			proto_util.writeString(msdata, name);
			proto_util.writeLoopUInt(msdata, data);
		}
		
		public static void readLoop( MemoryStream msdata, List<PActivityRank> p )
		{
			// Reads the short count and appends that many rows to p; a count of 0 or below adds
			// none.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PActivityRank _v = new PActivityRank();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PActivityRank> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PActivityRank _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
