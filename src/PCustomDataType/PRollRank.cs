/*
 * Represents one ranking row and converts it to and from a MemoryStream in the order name, num,
 * id, rank. id is the only 64-bit field here and goes through the ULong helpers, so changing its
 * type changes the record's size and shifts where rank is read. Lists are framed with a short
 * count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRollRank : BaseProto
	{
		public string name = string.Empty;
		public uint num;
		public ulong id;
		public uint rank;
		
		public PRollRank()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			name = proto_util.readString(msdata);
			num = proto_util.readUInt(msdata);
			id = proto_util.readULong(msdata);
			rank = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, num);
			proto_util.writeULong(msdata, id);
			proto_util.writeUInt(msdata, rank);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRollRank> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PRollRank _v = new PRollRank();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRollRank> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRollRank _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
