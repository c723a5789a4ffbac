/*
 * Decodes one PTrialInfo record followed by a run of PGoodsSimple entries into goods. info is
 * constructed with the message so that its own read can fill it in place, and it must be read
 * before the goods list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonTrialRewardMsg_8_42 : BaseProto
	{
		public PCustomDataType.PTrialInfo info = new PCustomDataType.PTrialInfo();
		public List<PCustomDataType.PGoodsSimple> goods = new List<PCustomDataType.PGoodsSimple>();
		
		public DungeonTrialRewardMsg_8_42()
		{
		}
		
		/// <summary>
		/// 8*256 + 42 = 2090.
		/// </summary>
		public static int getCode()
		{
			return 2090;
		}

		public void read(MemoryStream msdata)
		{
			this.info.read(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.goods);
		}
	}
}
