/*
 * Has no fields, so each instance reads and writes nothing, and only the short count framed by
 * readLoop and writeLoop reaches the stream.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PUint64String : BaseProto
	{
		
		public PUint64String()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PUint64String> p )
		{
			// A count of n yields n empty instances appended to p.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PUint64String _v = new PUint64String();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PUint64String> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PUint64String _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
