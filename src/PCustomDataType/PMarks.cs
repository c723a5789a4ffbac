/*
 * Empty on the wire: read and write do nothing, and writeLoop sends only the list's count as a
 * short. readLoop reads that count back and adds that many fresh instances.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMarks : BaseProto
	{
		
		public PMarks()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PMarks> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMarks _v = new PMarks();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMarks> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMarks _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
