/*
 * Pairs an unsigned time with a list of PLimitShopItem entries, written in that order. Whole
 * records can also be listed behind a leading short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PGoodsLimitShopList : BaseProto
	{
		public uint time;
		public List<PLimitShopItem> list = new List<PLimitShopItem>();
		
		public PGoodsLimitShopList()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			time = proto_util.readUInt(msdata);
			// Reads the nested items into list, which the field initializer creates, so no null
			// check is needed.
			PLimitShopItem.readLoop(msdata, list);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, time);
			PLimitShopItem.writeLoop(msdata, list);
		}
		
		public static void readLoop( MemoryStream msdata, List<PGoodsLimitShopList> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PGoodsLimitShopList _v = new PGoodsLimitShopList();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PGoodsLimitShopList> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PGoodsLimitShopList _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
