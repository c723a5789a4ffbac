/*
 * Defines a field-less record whose read and write are empty, so on the stream a list of these is
 * just the short count written by writeLoop; readLoop turns that count into that many blank
 * PStranger objects.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PStranger : BaseProto
	{
		
		public PStranger()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PStranger> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PStranger _v = new PStranger();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PStranger> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PStranger _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
