/*
 * Defines a record with no fields, whose read and write do nothing. A list of these therefore
 * occupies only the short count on the stream, and readLoop yields that many empty PSuperGift
 * objects.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PSuperGift : BaseProto
	{
		
		public PSuperGift()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PSuperGift> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PSuperGift _v = new PSuperGift();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PSuperGift> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PSuperGift _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
