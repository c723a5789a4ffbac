/*
 * Decodes a uint expire and a signed int state, then two lists back to back: PActMarryRank entries
 * into list and PGoodsSimple entries into reward. reward starts where list ends, so the two loops
 * cannot be swapped.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftActMarryInfoMsg_29_129 : BaseProto
	{
		public uint expire;
		public int state;
		public List<PCustomDataType.PActMarryRank> list = new List<PCustomDataType.PActMarryRank>();
		public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();
		
		public GiftActMarryInfoMsg_29_129()
		{
		}
		
		/// <summary>
		/// 29*256 + 129 = 7553.
		/// </summary>
		public static int getCode()
		{
			return 7553;
		}

		public void read(MemoryStream msdata)
		{
			this.expire = proto_util.readUInt(msdata);
			this.state = proto_util.readInt(msdata);
			PCustomDataType.PActMarryRank.readLoop(msdata, this.list);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
		}
	}
}
