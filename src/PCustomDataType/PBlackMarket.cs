/*
 * One entry carrying a byte position, a price, a goods id, a signed count and a flag. read and
 * write serialise them through proto_util in one shared order, and the list helpers add a short
 * count prefix.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PBlackMarket : BaseProto
	{
		public byte pos;
		public long price;
		public uint goodsId;
		public int num;
		public bool canBuy;
		
		public PBlackMarket()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			pos = proto_util.readUByte(msdata);
			// The price travels as an unsigned long and both casts keep all 64 bits, so a price of
			// -1 goes out as 18446744073709551615 and returns as -1.
			price = (long)proto_util.readULong(msdata);
			goodsId = proto_util.readUInt(msdata);
			num = proto_util.readInt(msdata);
			canBuy = proto_util.readBool(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUByte(msdata, pos);
			proto_util.writeULong(msdata, (ulong)price);
			proto_util.writeUInt(msdata, goodsId);
			// num is read with readInt but written with writeUInt. The cast keeps the bits, so -2
			// is sent as 4294967294.
			proto_util.writeUInt(msdata, (uint)num);
			proto_util.writeBool(msdata, canBuy);
		}
		
		public static void readLoop( MemoryStream msdata, List<PBlackMarket> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PBlackMarket _v = new PBlackMarket();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PBlackMarket> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PBlackMarket _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
