/*
 * Defines a fieldless record whose read and write are empty, so only the list helpers touch the
 * stream, and only for the 16-bit count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class POneKeyGemUpgrade : BaseProto
	{
		
		public POneKeyGemUpgrade()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		/// <summary>
		/// Produces s blank instances after reading the count; nothing else is consumed from the
		/// stream.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<POneKeyGemUpgrade> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				POneKeyGemUpgrade _v = new POneKeyGemUpgrade();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<POneKeyGemUpgrade> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (POneKeyGemUpgrade _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
