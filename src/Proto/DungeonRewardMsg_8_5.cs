/*
 * Decodes a reward whose scalars and two PGoodsSimple lists are interleaved: grade, time,
 * drawGoods, isFirstFinish, dropGoods, isDouble, extraTimes. Every field after drawGoods sits at a
 * position set by the encoded length of the lists before it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonRewardMsg_8_5 : BaseProto
	{
		public byte grade;
		public uint time;
		public List<PCustomDataType.PGoodsSimple> drawGoods = new List<PCustomDataType.PGoodsSimple>();
		public uint isFirstFinish;
		public List<PCustomDataType.PGoodsSimple> dropGoods = new List<PCustomDataType.PGoodsSimple>();
		public uint isDouble;
		public byte extraTimes;
		
		public DungeonRewardMsg_8_5()
		{
		}
		
		/// <summary>
		/// 8*256 + 5 = 2053.
		/// </summary>
		public static int getCode()
		{
			return 2053;
		}

		public void read(MemoryStream msdata)
		{
			this.grade = proto_util.readUByte(msdata);
			this.time = proto_util.readUInt(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.drawGoods);
			this.isFirstFinish = proto_util.readUInt(msdata);
			// Reuses PGoodsSimple.readLoop for the second list; because the read order mirrors the
			// stream, isFirstFinish must be taken between the two lists.
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.dropGoods);
			this.isDouble = proto_util.readUInt(msdata);
			this.extraTimes = proto_util.readUByte(msdata);
		}
	}
}
