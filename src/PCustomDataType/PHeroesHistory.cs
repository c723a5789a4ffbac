/*
 * Declares an empty record whose read and write neither consume nor produce bytes. That leaves
 * readLoop and writeLoop to carry just the element count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PHeroesHistory : BaseProto
	{
		
		public PHeroesHistory()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PHeroesHistory> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PHeroesHistory _v = new PHeroesHistory();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		/// <summary>
		/// With no fields, the count is the only data written, and it must stay within short range.
		/// </summary>
		public static void writeLoop( MemoryStream msdata, List<PHeroesHistory> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PHeroesHistory _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
