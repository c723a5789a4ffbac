/*
 * Carries no data: read and write are empty, so only the list helpers touch the stream, and only
 * for the short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PFightTarget : BaseProto
	{
		
		public PFightTarget()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PFightTarget> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PFightTarget _v = new PFightTarget();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PFightTarget> p )
		{
			// For a list of 5 entries this writes the short 5 and nothing else.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFightTarget _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
