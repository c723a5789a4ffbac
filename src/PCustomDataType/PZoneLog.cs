/*
 * Has no data members, so only the short count written by writeLoop and read by readLoop ever
 * appears in the stream for it.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PZoneLog : BaseProto
	{
		
		public PZoneLog()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PZoneLog> p )
		{
			// A negative count skips the loop and leaves p as it was.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PZoneLog _v = new PZoneLog();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PZoneLog> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZoneLog _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
