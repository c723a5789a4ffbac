/*
 * Declares a record with no fields: read and write do nothing, so list framing writes and reads
 * only the short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PHeroes : BaseProto
	{
		
		public PHeroes()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		/// <summary>
		/// A count of s yields s default instances appended to p.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PHeroes> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PHeroes _v = new PHeroes();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PHeroes> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PHeroes _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
