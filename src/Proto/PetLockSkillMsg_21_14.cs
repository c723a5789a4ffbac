/*
 * Decodes message 21-14 into a 16-bit code, a 64-bit id, then lockType and skillId as unsigned
 * 32-bit values, read strictly in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetLockSkillMsg_21_14 : BaseProto
	{
		public ushort code;
		public ulong id;
		public uint lockType;
		public uint skillId;
		
		public PetLockSkillMsg_21_14()
		{
		}
		
		/// <summary>
		/// 21*256 + 14 = 5390.
		/// </summary>
		public static int getCode()
		{
			return 5390;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readULong(msdata);
			this.lockType = proto_util.readUInt(msdata);
			this.skillId = proto_util.readUInt(msdata);
		}
	}
}
