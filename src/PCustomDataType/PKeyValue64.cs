/*
 * Encodes and decodes a uint key with a ulong val, using readULong and writeULong for the value,
 * and frames lists of pairs with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PKeyValue64 : BaseProto
	{
		public uint key;
		public ulong val;
		
		public PKeyValue64()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			key = proto_util.readUInt(msdata);
			// val must be read as a ulong to match writeULong, or the next record in a list would
			// start at the wrong position.
			val = proto_util.readULong(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, key);
			proto_util.writeULong(msdata, val);
		}
		
		public static void readLoop( MemoryStream msdata, List<PKeyValue64> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PKeyValue64 _v = new PKeyValue64();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PKeyValue64> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PKeyValue64 _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
