/*
 * Decodes message 7558: a ushort pos, a list of PActivityRank entries, and a ushort rankType.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftOpenRankListMsg_29_134 : BaseProto
	{
		public ushort pos;
		public List<PCustomDataType.PActivityRank> rankList = new List<PCustomDataType.PActivityRank>();
		public ushort rankType;
		
		public GiftOpenRankListMsg_29_134()
		{
		}
		
		/// <summary>
		/// 29*256 + 134 = 7558.
		/// </summary>
		public static int getCode()
		{
			return 7558;
		}

		public void read(MemoryStream msdata)
		{
			this.pos = proto_util.readUShort(msdata);
			PCustomDataType.PActivityRank.readLoop(msdata, this.rankList);
			// rankType sits after the variable-length list, so its position depends on how many
			// rank entries came before it.
			this.rankType = proto_util.readUShort(msdata);
		}
	}
}
