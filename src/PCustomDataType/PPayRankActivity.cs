/*
 * Holds no fields, so read and write touch nothing, and a list of these costs only the short count
 * that readLoop and writeLoop handle.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PPayRankActivity : BaseProto
	{
		
		public PPayRankActivity()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PPayRankActivity> p )
		{
			// A count of n creates n empty instances without reading further bytes; a count of
			// zero or below creates none.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PPayRankActivity _v = new PPayRankActivity();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PPayRankActivity> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPayRankActivity _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
