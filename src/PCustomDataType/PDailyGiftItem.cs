/*
 * A daily gift with an id, a state, a type, a short val, a reward list, desc and a showReward
 * list. Both lists use PGoodsSimple framing, so the stream holds two separate count-prefixed
 * blocks with desc between them, and read must take them in write's order.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PDailyGiftItem : BaseProto
	{
		public uint id;
		public uint state;
		public uint type;
		public ushort val;
		public List<PGoodsSimple> reward = new List<PGoodsSimple>();
		public uint desc;
		public List<PGoodsSimple> showReward = new List<PGoodsSimple>();
		
		public PDailyGiftItem()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			state = proto_util.readUInt(msdata);
			type = proto_util.readUInt(msdata);
			val = proto_util.readUShort(msdata);
			// reward and showReward share one element type, so swapping their order on one side
			// alone would not fail on read but would exchange the two lists.
			PGoodsSimple.readLoop(msdata, reward);
			desc = proto_util.readUInt(msdata);
			PGoodsSimple.readLoop(msdata, showReward);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, state);
			proto_util.writeUInt(msdata, type);
			proto_util.writeUShort(msdata, val);
			PGoodsSimple.writeLoop(msdata, reward);
			proto_util.writeUInt(msdata, desc);
			PGoodsSimple.writeLoop(msdata, showReward);
		}
		
		public static void readLoop( MemoryStream msdata, List<PDailyGiftItem> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PDailyGiftItem _v = new PDailyGiftItem();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PDailyGiftItem> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PDailyGiftItem _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
