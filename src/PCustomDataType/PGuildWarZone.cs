/*
 * Defines a record with no fields: read and write leave the stream untouched, so a list of these
 * is written as nothing but its short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGuildWarZone : BaseProto
	{
		
		public PGuildWarZone()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		/// <summary>
		/// Reading a count of s adds s default instances to p while consuming only the count.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PGuildWarZone> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGuildWarZone _v = new PGuildWarZone();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGuildWarZone> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildWarZone _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
