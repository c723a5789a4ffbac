/*
 * Serializes a gift activity entry: title and top strings, start and end time values, rule and way
 * strings, and a trailing list of goods. The goods list comes last and is framed by PGoodsSimple's
 * own loop methods. readLoop and writeLoop frame lists of gifts with a short count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PWeixinGift : BaseProto
	{
		public string title = string.Empty;
		public string top = string.Empty;
		public uint startTime;
		public uint endTime;
		public string rule = string.Empty;
		public string way = string.Empty;
		public List<PGoodsSimple> goods = new List<PGoodsSimple>();
		
		public PWeixinGift()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			title = proto_util.readString(msdata);
			top = proto_util.readString(msdata);
			startTime = proto_util.readUInt(msdata);
			endTime = proto_util.readUInt(msdata);
			rule = proto_util.readString(msdata);
			way = proto_util.readString(msdata);
			// Goods are appended to the existing list, so reading twice into one instance doubles
			// its entries.
			PGoodsSimple.readLoop(msdata, goods);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, title);
			proto_util.writeString(msdata, top);
			proto_util.writeUInt(msdata, startTime);
			proto_util.writeUInt(msdata, endTime);
			proto_util.writeString(msdata, rule);
			proto_util.writeString(msdata, way);
			PGoodsSimple.writeLoop(msdata, goods);
		}
		
		public static void readLoop( MemoryStream msdata, List<PWeixinGift> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PWeixinGift _v = new PWeixinGift();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PWeixinGift> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWeixinGift _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
