/*
 * Decodes message 35079 as three uints, assigned to exp, level and type in that order. The fields
 * are positional, so reordering the reads would swap their values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BloodTalentUpLevelMsg_137_7 : BaseProto
	{
		public uint exp;
		public uint level;
		public uint type;
		
		public BloodTalentUpLevelMsg_137_7()
		{
		}
		
		/// <summary>
		/// 137*256 + 7 = 35079.
		/// </summary>
		public static int getCode()
		{
			return 35079;
		}

		public void read(MemoryStream msdata)
		{
			this.exp = proto_util.readUInt(msdata);
			this.level = proto_util.readUInt(msdata);
			this.type = proto_util.readUInt(msdata);
		}
	}
}
