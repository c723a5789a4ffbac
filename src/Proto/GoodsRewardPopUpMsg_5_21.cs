/*
 * Decodes message 1301: a list of PGoodsSimple entries in reward, then a trailing uint type, read
 * once the list is done.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsRewardPopUpMsg_5_21 : BaseProto
	{
		public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();
		public uint type;
		
		public GoodsRewardPopUpMsg_5_21()
		{
		}
		
		/// <summary>
		/// 5*256 + 21 = 1301.
		/// </summary>
		public static int getCode()
		{
			return 1301;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
			this.type = proto_util.readUInt(msdata);
		}
	}
}
