/*
 * Decodes a signed int myFamilyRank, a ushort myFamilyMember, and then a run of PFamilyBossRank
 * entries. This is the same tail as the family boss info layout, without its state, bossId and
 * bossHp prefix.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FamilyBossSceneRankMsg_161_2 : BaseProto
	{
		public int myFamilyRank;
		public ushort myFamilyMember;
		public List<PCustomDataType.PFamilyBossRank> rankList = new List<PCustomDataType.PFamilyBossRank>();
		
		public FamilyBossSceneRankMsg_161_2()
		{
		}
		
		/// <summary>
		/// 161*256 + 2 = 41218.
		/// </summary>
		public static int getCode()
		{
			return 41218;
		}

		public void read(MemoryStream msdata)
		{
			this.myFamilyRank = proto_util.readInt(msdata);
			this.myFamilyMember = proto_util.readUShort(msdata);
			PCustomDataType.PFamilyBossRank.readLoop(msdata, this.rankList);
		}
	}
}
