/*
 * Serializes a recharge-gift record: endTime, then a list of PRechargeGiftDay that each hold their
 * own PRechargeGiftIndex list, then type, startTime, sum and id. Reading walks that nesting
 * depth-first, so all of one day's entries are consumed before the next day starts.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PRechargeGift : BaseProto
	{
		public uint endTime;
		public List<PRechargeGiftDay> list = new List<PRechargeGiftDay>();
		public uint type;
		public uint startTime;
		public uint sum;
		public uint id;
		
		public PRechargeGift()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			endTime = proto_util.readUInt(msdata);
			// list is appended to, not replaced, so a reused instance keeps earlier days.
			PRechargeGiftDay.readLoop(msdata, list);
			type = proto_util.readUInt(msdata);
			startTime = proto_util.readUInt(msdata);
			sum = proto_util.readUInt(msdata);
			id = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, endTime);
			PRechargeGiftDay.writeLoop(msdata, list);
			proto_util.writeUInt(msdata, type);
			proto_util.writeUInt(msdata, startTime);
			proto_util.writeUInt(msdata, sum);
			proto_util.writeUInt(msdata, id);
		}
		
		public static void readLoop( MemoryStream msdata, List<PRechargeGift> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				// Each element is a new object, so its nested lists begin empty.
				PRechargeGift _v = new PRechargeGift();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PRechargeGift> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PRechargeGift _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
