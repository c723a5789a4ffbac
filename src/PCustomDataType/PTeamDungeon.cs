/*
 * Carries a single unsigned id across the binary message stream. read and write handle one record,
 * while readLoop and writeLoop wrap a list behind a short count prefix.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PTeamDungeon : BaseProto
	{
		public uint id;
		
		public PTeamDungeon()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
		}
		
		public static void readLoop( MemoryStream msdata, List<PTeamDungeon> p )
		{
			// A zero or negative count runs the loop zero times and leaves the list unchanged.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PTeamDungeon _v = new PTeamDungeon();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PTeamDungeon> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PTeamDungeon _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
