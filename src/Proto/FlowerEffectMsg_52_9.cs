/*
 * Decodes a uint type, a run of PGoodsSimple entries into awardGoods, then a uint effectId. The
 * position of effectId depends on the encoded length of the goods list before it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FlowerEffectMsg_52_9 : BaseProto
	{
		public uint type;
		public List<PCustomDataType.PGoodsSimple> awardGoods = new List<PCustomDataType.PGoodsSimple>();
		public uint effectId;
		
		public FlowerEffectMsg_52_9()
		{
		}
		
		/// <summary>
		/// 52*256 + 9 = 13321.
		/// </summary>
		public static int getCode()
		{
			return 13321;
		}

		public void read(MemoryStream msdata)
		{
			this.type = proto_util.readUInt(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.awardGoods);
			this.effectId = proto_util.readUInt(msdata);
		}
	}
}
