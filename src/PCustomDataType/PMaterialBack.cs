/*
 * Defines a record with no fields, so read and write touch no bytes and a list of these is carried
 * only by its 16-bit count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PMaterialBack : BaseProto
	{
		
		public PMaterialBack()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		/// <summary>
		/// Appends s new empty instances without consuming any bytes after the count; a zero or
		/// negative count adds nothing.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PMaterialBack> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PMaterialBack _v = new PMaterialBack();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PMaterialBack> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PMaterialBack _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
