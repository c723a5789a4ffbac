/*
 * Decodes six fields in order: byte state, uint bossId, byte bossHp, signed int myFamilyRank,
 * ushort myFamilyMember, then a run of PFamilyBossRank entries. The list is read last, after every
 * scalar.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FamilyBossInfoMsg_161_1 : BaseProto
	{
		public byte state;
		public uint bossId;
		/// <summary>
		/// Read as a single unsigned byte, so the value it holds can only range from 0 to 255.
		/// </summary>
		public byte bossHp;
		public int myFamilyRank;
		public ushort myFamilyMember;
		public List<PCustomDataType.PFamilyBossRank> rankList = new List<PCustomDataType.PFamilyBossRank>();
		
		public FamilyBossInfoMsg_161_1()
		{
		}
		
		/// <summary>
		/// 161*256 + 1 = 41217.
		/// </summary>
		public static int getCode()
		{
			return 41217;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUByte(msdata);
			this.bossId = proto_util.readUInt(msdata);
			this.bossHp = proto_util.readUByte(msdata);
			this.myFamilyRank = proto_util.readInt(msdata);
			this.myFamilyMember = proto_util.readUShort(msdata);
			PCustomDataType.PFamilyBossRank.readLoop(msdata, this.rankList);
		}
	}
}
