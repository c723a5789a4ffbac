/*
 * Declares no fields, so read and write move no bytes, and a list of these crosses the stream only
 * as its short count prefix.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PTeamListInfo : BaseProto
	{
		
		public PTeamListInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PTeamListInfo> p )
		{
			// Each counted entry becomes a fresh empty instance appended to p, and entries already
			// in p are kept.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PTeamListInfo _v = new PTeamListInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PTeamListInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PTeamListInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
