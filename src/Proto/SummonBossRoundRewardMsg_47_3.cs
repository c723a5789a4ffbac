/*
 * Decodes a block of PGoodsSimple entries into reward, followed by a uint myDamge.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SummonBossRoundRewardMsg_47_3 : BaseProto
	{
		public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();
		public uint myDamge;
		
		public SummonBossRoundRewardMsg_47_3()
		{
		}
		
		/// <summary>
		/// 47*256 + 3 = 12035.
		/// </summary>
		public static int getCode()
		{
			return 12035;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
			// myDamge is read only after the reward block has been fully consumed.
			this.myDamge = proto_util.readUInt(msdata);
		}
	}
}
