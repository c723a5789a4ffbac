/*
 * Carries no data of its own, so its read and write are empty and a list of it is encoded as
 * nothing but its 16-bit count. If the count reads back as zero or negative, readLoop adds
 * nothing.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PKwWinner : BaseProto
	{
		
		public PKwWinner()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PKwWinner> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PKwWinner _v = new PKwWinner();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PKwWinner> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PKwWinner _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
