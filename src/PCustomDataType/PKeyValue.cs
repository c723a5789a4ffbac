/*
 * Encodes and decodes a pair of uints, key then val, and frames lists of pairs with a short count.
 * Both fields share one type, so swapping them in only one of read or write would not change the
 * length. It would only exchange the two values without any sign.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PKeyValue : BaseProto
	{
		public uint key;
		public uint val;
		
		public PKeyValue()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			key = proto_util.readUInt(msdata);
			val = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, key);
			proto_util.writeUInt(msdata, val);
		}
		
		public static void readLoop( MemoryStream msdata, List<PKeyValue> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PKeyValue _v = new PKeyValue();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PKeyValue> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PKeyValue _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
