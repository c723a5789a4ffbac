/*
 * Encodes and decodes a history entry of four unsigned ints: time, type, name and popularity.
 * Lists of entries are framed with a short count. name is a uint field here, not a string, so it
 * goes through the uint helpers.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PKingHeroesHistory : BaseProto
	{
		public uint time;
		public uint type;
		public uint name;
		public uint popularity;
		
		public PKingHeroesHistory()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			time = proto_util.readUInt(msdata);
			type = proto_util.readUInt(msdata);
			name = proto_util.readUInt(msdata);
			popularity = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, time);
			proto_util.writeUInt(msdata, type);
			proto_util.writeUInt(msdata, name);
			proto_util.writeUInt(msdata, popularity);
		}
		
		public static void readLoop( MemoryStream msdata, List<PKingHeroesHistory> p )
		{
			// A zero or negative count leaves p unchanged.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PKingHeroesHistory _v = new PKingHeroesHistory();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PKingHeroesHistory> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PKingHeroesHistory _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
