/*
 * Converts one shop entry to and from a MemoryStream via proto_util. Most fields are unsigned, but
 * price and count are signed ints: read takes them with readInt, while write sends them through
 * writeUInt after a (uint) cast. read and write share one field order, which defines the layout.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PShopItem : BaseProto
	{
		public uint goodsId;
		public uint num;
		public int price;
		public int count;
		public byte pos;
		public uint priceType;
		public uint countLimit;
		public uint type;
		
		public PShopItem()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			goodsId = proto_util.readUInt(msdata);
			num = proto_util.readUInt(msdata);
			price = proto_util.readInt(msdata);
			count = proto_util.readInt(msdata);
			pos = proto_util.readUByte(msdata);
			priceType = proto_util.readUInt(msdata);
			countLimit = proto_util.readUInt(msdata);
			type = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUInt(msdata, num);
			// The cast keeps the bit pattern rather than the sign, so a price of -1 is passed to
			// writeUInt as 4294967295.
			proto_util.writeUInt(msdata, (uint)price);
			proto_util.writeUInt(msdata, (uint)count);
			proto_util.writeUByte(msdata, pos);
			proto_util.writeUInt(msdata, priceType);
			proto_util.writeUInt(msdata, countLimit);
			proto_util.writeUInt(msdata, type);
		}
		
		public static void readLoop( MemoryStream msdata, List<PShopItem> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PShopItem _v = new PShopItem();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PShopItem> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PShopItem _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
