/*
 * Decodes message 21-21 into a 16-bit code, a 32-bit level and a 64-bit exp.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PetMagicSkillMsg_21_21 : BaseProto
	{
		public ushort code;
		public uint level;
		public long exp;
		
		public PetMagicSkillMsg_21_21()
		{
		}
		
		/// <summary>
		/// 21*256 + 21 = 5397.
		/// </summary>
		public static int getCode()
		{
			return 5397;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.level = proto_util.readUInt(msdata);
			// exp arrives unsigned but is stored as long; in an unchecked context a value of 2^63
			// or above comes out negative.
			this.exp = (long)proto_util.readULong(msdata);
		}
	}
}
