/*
 * Decodes a ushort code followed by three uints: jobId, skillId and skillLevel.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SubjobUpSkillMsg_141_3 : BaseProto
	{
		public ushort code;
		public uint jobId;
		public uint skillId;
		public uint skillLevel;
		
		public SubjobUpSkillMsg_141_3()
		{
		}
		
		/// <summary>
		/// 141*256 + 3 = 36099.
		/// </summary>
		public static int getCode()
		{
			return 36099;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// The three uints are read back to back after code, so reordering any of them swaps
			// their values.
			this.jobId = proto_util.readUInt(msdata);
			this.skillId = proto_util.readUInt(msdata);
			this.skillLevel = proto_util.readUInt(msdata);
		}
	}
}
