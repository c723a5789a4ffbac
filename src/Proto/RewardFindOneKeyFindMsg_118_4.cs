/*
 * Decodes message 118-4 into a 16-bit code followed by a list of PGoodsSimple entries read into
 * reward, with the code first.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class RewardFindOneKeyFindMsg_118_4 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();
		
		public RewardFindOneKeyFindMsg_118_4()
		{
		}
		
		/// <summary>
		/// 118*256 + 4 = 30212.
		/// </summary>
		public static int getCode()
		{
			return 30212;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
		}
	}
}
