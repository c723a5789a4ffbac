/*
 * Defines an empty record: read and write do nothing, so a list of these carries only its 16-bit
 * count, and readLoop rebuilds that many blank instances.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMonHurt : BaseProto
	{
		
		public PMonHurt()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PMonHurt> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMonHurt _v = new PMonHurt();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		/// <summary>
		/// Writes only the count, since each element's write adds no bytes.
		/// </summary>
		public static void writeLoop( MemoryStream msdata, List<PMonHurt> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMonHurt _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
