/*
 * Serializes an item record: a position byte, id, a nested list of PEquip entries, goodsId, a bind
 * byte, a signed canAuction, a ushort count and several unsigned fields. Because the widths are
 * mixed and the equip list is nested, read and write must walk identical sequences. DeepCopy
 * relies on that round trip.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGoods : BaseProto
	{
		public byte pos;
		public uint id;
		public List<PEquip> equip = new List<PEquip>();
		public uint goodsId;
		public byte bind;
		public int canAuction;
		public ushort count;
		public uint auctionTime;
		public uint expire;
		public uint type;
		public uint praise;
		public uint star;
		
		public PGoods()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			pos = proto_util.readUByte(msdata);
			id = proto_util.readUInt(msdata);
			PEquip.readLoop(msdata, equip);
			goodsId = proto_util.readUInt(msdata);
			bind = proto_util.readUByte(msdata);
			canAuction = proto_util.readInt(msdata);
			count = proto_util.readUShort(msdata);
			auctionTime = proto_util.readUInt(msdata);
			expire = proto_util.readUInt(msdata);
			type = proto_util.readUInt(msdata);
			praise = proto_util.readUInt(msdata);
			star = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUByte(msdata, pos);
			proto_util.writeUInt(msdata, id);
			PEquip.writeLoop(msdata, equip);
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUByte(msdata, bind);
			// canAuction is signed; the cast keeps its bits, which is what readInt expects on
			// read.
			proto_util.writeUInt(msdata, (uint)canAuction);
			proto_util.writeUShort(msdata, count);
			proto_util.writeUInt(msdata, auctionTime);
			proto_util.writeUInt(msdata, expire);
			proto_util.writeUInt(msdata, type);
			proto_util.writeUInt(msdata, praise);
			proto_util.writeUInt(msdata, star);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGoods> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGoods _v = new PGoods();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGoods> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGoods _v in p)
			{
				_v.write(msdata);
			}
		}
		
		public PGoods DeepCopy()
		{
			// Writes this item into a fresh stream, rewinds to position 0 so that read starts at
			// the first written byte, and reads into a new PGoods. Without the rewind, read would
			// begin at the end of the data. The copy has its own equip list, rebuilt by
			// PEquip.readLoop.
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PGoods ret = new PGoods();
			ret.read(stream);
			return ret;
		}
	}
}
