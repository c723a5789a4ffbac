/*
 * Has no fields, so read and write consume and emit nothing. A list of it costs only its 16-bit
 * count, and readLoop turns that count into the same number of empty objects appended to p.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMapRole : BaseProto
	{
		
		public PMapRole()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PMapRole> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMapRole _v = new PMapRole();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMapRole> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMapRole _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
