/*
 * Encodes an NPC shop line as id, goodsId, price and priceType, alternating 16-bit and 32-bit
 * unsigned fields, and moves counted lists of lines through a MemoryStream.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PNpcShopGoods : BaseProto
	{
		public ushort id;
		public uint goodsId;
		/// <summary>
		/// price is an unsigned 16-bit value, so it is limited to 0 to 65535 in the stream.
		/// </summary>
		public ushort price;
		public uint priceType;
		
		public PNpcShopGoods()
		{
		}
		
		/// <summary>
		/// Widths alternate here, so swapping the UShort and UInt calls for a field would shift
		/// every later value.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUShort(msdata);
			goodsId = proto_util.readUInt(msdata);
			price = proto_util.readUShort(msdata);
			priceType = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUShort(msdata, id);
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUShort(msdata, price);
			proto_util.writeUInt(msdata, priceType);
		}
		
		public static void readLoop( MemoryStream msdata, List<PNpcShopGoods> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PNpcShopGoods _v = new PNpcShopGoods();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PNpcShopGoods> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PNpcShopGoods _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
