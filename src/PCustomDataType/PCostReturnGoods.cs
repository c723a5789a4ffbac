/*
 * One row of a cost-return gift: a position, a reward count, the cost item id and amount, and the
 * return item id and amount. All six values are unsigned and go through readUInt and writeUInt in
 * the same order. PCostReturnGift embeds lists of these through readLoop and writeLoop.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PCostReturnGoods : BaseProto
	{
		public uint pos;
		public uint rewardNum;
		public uint costId;
		public uint returnId;
		public uint costNum;
		public uint returnNum;
		
		public PCostReturnGoods()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			pos = proto_util.readUInt(msdata);
			rewardNum = proto_util.readUInt(msdata);
			// The ids and amounts are interleaved (costId, returnId, costNum, returnNum) rather
			// than grouped per item, and both methods must keep that order.
			costId = proto_util.readUInt(msdata);
			returnId = proto_util.readUInt(msdata);
			costNum = proto_util.readUInt(msdata);
			returnNum = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, pos);
			proto_util.writeUInt(msdata, rewardNum);
			proto_util.writeUInt(msdata, costId);
			proto_util.writeUInt(msdata, returnId);
			proto_util.writeUInt(msdata, costNum);
			proto_util.writeUInt(msdata, returnNum);
		}
		
		public static void readLoop( MemoryStream msdata, List<PCostReturnGoods> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PCostReturnGoods _v = new PCostReturnGoods();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PCostReturnGoods> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PCostReturnGoods _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
