namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGuildWarMatch : BaseProto
	{
		
		public PGuildWarMatch()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PGuildWarMatch> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGuildWarMatch _v = new PGuildWarMatch();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGuildWarMatch> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildWarMatch _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
