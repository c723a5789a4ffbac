/*
 * Declares no fields. read and write are empty, so the framing in readLoop and writeLoop is all
 * this type puts on the stream.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PWoodsPlayer : BaseProto
	{
		
		public PWoodsPlayer()
		{
		}
		
		public void read( MemoryStream msdata )
		{
		}
		
		public void write( MemoryStream msdata )
		{
		}
		
		public static void readLoop( MemoryStream msdata, List<PWoodsPlayer> p )
		{
			// Each of the s iterations consumes no bytes and only appends a new empty instance.
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PWoodsPlayer _v = new PWoodsPlayer();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PWoodsPlayer> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWoodsPlayer _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
