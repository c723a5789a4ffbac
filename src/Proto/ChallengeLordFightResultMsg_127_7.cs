/*
 * Decodes a challenge lord fight result. The reward list comes first and score after it, so score
 * is right only once readLoop has taken every reward entry.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ChallengeLordFightResultMsg_127_7 : BaseProto
	{
		public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();
		public uint score;
		
		public ChallengeLordFightResultMsg_127_7()
		{
		}
		
		/// <summary>
		/// 127*256 + 7 = 32519.
		/// </summary>
		public static int getCode()
		{
			return 32519;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
			this.score = proto_util.readUInt(msdata);
		}
	}
}
