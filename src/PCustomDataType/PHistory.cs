/*
 * Declares a record with no fields: read and write are empty, so only the short count framed by
 * readLoop and writeLoop touches the stream.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PHistory : BaseProto
	{
		
		public PHistory()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		/// <summary>
		/// Adds s new default instances to p; a zero or negative count adds none.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PHistory> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PHistory _v = new PHistory();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PHistory> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PHistory _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
