/*
 * Declares a record with no fields: read and write touch nothing, so each record takes zero bytes.
 * readLoop still consumes the short count and adds that many empty instances to p, and writeLoop
 * writes only the count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PStarMazeInfo : BaseProto
	{
		
		public PStarMazeInfo()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PStarMazeInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PStarMazeInfo _v = new PStarMazeInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PStarMazeInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PStarMazeInfo _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
