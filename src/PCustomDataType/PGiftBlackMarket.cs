/*
 * Encodes an id and remainTimes pair of unsigned integers in a fixed order, with list helpers that
 * write or read a short count before the items.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGiftBlackMarket : BaseProto
	{
		public uint id;
		public uint remainTimes;
		
		public PGiftBlackMarket()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			// The stream holds no field tags, so a writer that swapped these two fields would have
			// its id read here as remainTimes.
			id = proto_util.readUInt(msdata);
			remainTimes = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, remainTimes);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGiftBlackMarket> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGiftBlackMarket _v = new PGiftBlackMarket();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGiftBlackMarket> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGiftBlackMarket _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
