/*
 * Serialises a shop slot as six 32-bit values in a fixed order, the same in read and write. Lists
 * of slots are framed behind a 16-bit count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PLimitShopItem : BaseProto
	{
		public int pos;
		public uint discount;
		public uint moneyType;
		public uint money;
		public uint goodsId;
		public uint count;
		
		public PLimitShopItem()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			pos = proto_util.readInt(msdata);
			discount = proto_util.readUInt(msdata);
			moneyType = proto_util.readUInt(msdata);
			money = proto_util.readUInt(msdata);
			goodsId = proto_util.readUInt(msdata);
			count = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			// pos is signed but written through writeUInt. The cast keeps the bit pattern, so a
			// pos of -2 goes out as 4294967294, and read takes the slot back with readInt.
			proto_util.writeUInt(msdata, (uint)pos);
			proto_util.writeUInt(msdata, discount);
			proto_util.writeUInt(msdata, moneyType);
			proto_util.writeUInt(msdata, money);
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUInt(msdata, count);
		}
		
		public static void readLoop( MemoryStream msdata, List<PLimitShopItem> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PLimitShopItem _v = new PLimitShopItem();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PLimitShopItem> p )
		{
			// The count is cast to short, so a list must hold no more than 32767 slots to be
			// framed as written.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PLimitShopItem _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
