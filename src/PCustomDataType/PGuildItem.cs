/*
 * Encodes and decodes one guild item entry, made of a goods id, a bind byte, an auction price and
 * count, and an id. Lists of entries are framed with a short count. read and write must keep the
 * same field order and widths, since nothing in the stream marks which value is which.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGuildItem : BaseProto
	{
		public uint goodsId;
		public byte bind;
		public uint auctionPrice;
		public uint auctionNum;
		public uint id;
		
		public PGuildItem()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			goodsId = proto_util.readUInt(msdata);
			// bind is one byte placed between uint fields, so changing its width moves every field
			// after it.
			bind = proto_util.readUByte(msdata);
			auctionPrice = proto_util.readUInt(msdata);
			auctionNum = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUByte(msdata, bind);
			proto_util.writeUInt(msdata, auctionPrice);
			proto_util.writeUInt(msdata, auctionNum);
			proto_util.writeUInt(msdata, id);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGuildItem> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGuildItem _v = new PGuildItem();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGuildItem> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGuildItem _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
