/*
 * Holds one rank row with pos and the two uint fields nameA and nameB, serialized in that order,
 * plus the short-counted list helpers.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PActMarryRank : BaseProto
	{
		public int pos;
		public uint nameA;
		public uint nameB;
		
		public PActMarryRank()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			pos = proto_util.readInt(msdata);
			nameA = proto_util.readUInt(msdata);
			nameB = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			// pos is an int but goes out through writeUInt as its uint cast; read takes it back
			// with readInt.
			proto_util.writeUInt(msdata, (uint)pos);
			proto_util.writeUInt(msdata, nameA);
			proto_util.writeUInt(msdata, nameB);
		}
		
		public static void readLoop( MemoryStream msdata, List<PActMarryRank> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PActMarryRank _v = new PActMarryRank();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PActMarryRank> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PActMarryRank _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
