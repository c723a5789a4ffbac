/*
 * Decodes message 21-12 into a 16-bit code, a 64-bit id, a 32-bit fightPoint, and then a list of
 * PKvt entries.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetStudySkillMsg_21_12 : BaseProto
	{
		public ushort code;
		public ulong id;
		public uint fightPoint;
		public List<PCustomDataType.PKvt> newSkills = new List<PCustomDataType.PKvt>();
		
		public PetStudySkillMsg_21_12()
		{
		}
		
		/// <summary>
		/// 21*256 + 12 = 5388.
		/// </summary>
		public static int getCode()
		{
			return 5388;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readULong(msdata);
			this.fightPoint = proto_util.readUInt(msdata);
			// newSkills is last in the body, so readLoop must run only after the three fixed-width
			// fields before it have been consumed.
			PCustomDataType.PKvt.readLoop(msdata, this.newSkills);
		}
	}
}
