/*
 * Decodes message 35074 with the same layout as message 35073: a signed int level followed by a
 * uint exp.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BloodUpLevelMsg_137_2 : BaseProto
	{
		public int level;
		public uint exp;
		
		public BloodUpLevelMsg_137_2()
		{
		}
		
		/// <summary>
		/// 137*256 + 2 = 35074.
		/// </summary>
		public static int getCode()
		{
			return 35074;
		}

		public void read(MemoryStream msdata)
		{
			this.level = proto_util.readInt(msdata);
			this.exp = proto_util.readUInt(msdata);
		}
	}
}
