/*
 * An exchange offer with a short id, a goods id, a type, a signed level limit and count, a list of
 * cost goods, a bind byte and num. read and write keep the same field order. The cost list is
 * serialised by PGoodsSimple between count and bind.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PDailyExchange : BaseProto
	{
		public ushort id;
		public uint goodsId;
		public uint type;
		public int lvlLimit;
		public int count;
		public List<PGoodsSimple> costList = new List<PGoodsSimple>();
		public byte bind;
		public uint num;
		
		public PDailyExchange()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUShort(msdata);
			goodsId = proto_util.readUInt(msdata);
			type = proto_util.readUInt(msdata);
			// lvlLimit and count are read with readInt and written with writeUInt after a
			// bit-preserving cast, so -1 is sent as 4294967295.
			lvlLimit = proto_util.readInt(msdata);
			count = proto_util.readInt(msdata);
			// costList is appended to, so read on a reused instance keeps earlier costs.
			PGoodsSimple.readLoop(msdata, costList);
			bind = proto_util.readUByte(msdata);
			num = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUShort(msdata, id);
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUInt(msdata, type);
			proto_util.writeUInt(msdata, (uint)lvlLimit);
			proto_util.writeUInt(msdata, (uint)count);
			PGoodsSimple.writeLoop(msdata, costList);
			proto_util.writeUByte(msdata, bind);
			proto_util.writeUInt(msdata, num);
		}
		
		public static void readLoop( MemoryStream msdata, List<PDailyExchange> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PDailyExchange _v = new PDailyExchange();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PDailyExchange> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PDailyExchange _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
