/*
 * Decodes two PKeyValue lists with scalars between them: familyRewards, uint sumDamage, uint
 * memberNum, personalRewards, then signed int rank. The second list and rank sit at offsets set by
 * the encoded length of the first list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FamilyBossResultMsg_161_5 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> familyRewards = new List<PCustomDataType.PKeyValue>();
		public uint sumDamage;
		public uint memberNum;
		public List<PCustomDataType.PKeyValue> personalRewards = new List<PCustomDataType.PKeyValue>();
		public int rank;
		
		public FamilyBossResultMsg_161_5()
		{
		}
		
		/// <summary>
		/// 161*256 + 5 = 41221.
		/// </summary>
		public static int getCode()
		{
			return 41221;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, this.familyRewards);
			this.sumDamage = proto_util.readUInt(msdata);
			this.memberNum = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.personalRewards);
			// Read as a signed int, so negative values come through unchanged rather than
			// wrapping.
			this.rank = proto_util.readInt(msdata);
		}
	}
}
