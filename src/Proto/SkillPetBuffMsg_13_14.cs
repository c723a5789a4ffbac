/*
 * Decodes five numeric fields from the stream in sequence: actorId, actorType, petStar, buffId and
 * level.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class SkillPetBuffMsg_13_14 : BaseProto
	{
		public uint actorId;
		public uint actorType;
		public int petStar;
		public uint buffId;
		public uint level;
		
		public SkillPetBuffMsg_13_14()
		{
		}
		
		/// <summary>
		/// 13*256 + 14 = 3342.
		/// </summary>
		public static int getCode()
		{
			return 3342;
		}

		public void read(MemoryStream msdata)
		{
			this.actorId = proto_util.readUInt(msdata);
			this.actorType = proto_util.readUInt(msdata);
			// Only petStar goes through readInt into a signed int; the other four are read with
			// readUInt.
			this.petStar = proto_util.readInt(msdata);
			this.buffId = proto_util.readUInt(msdata);
			this.level = proto_util.readUInt(msdata);
		}
	}
}
