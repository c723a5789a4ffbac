/*
 * Decodes message 35073 as a signed int level followed by a uint exp, the same layout that message
 * 35074 uses.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BloodInfoMsg_137_1 : BaseProto
	{
		public int level;
		public uint exp;
		
		public BloodInfoMsg_137_1()
		{
		}
		
		/// <summary>
		/// 137*256 + 1 = 35073.
		/// </summary>
		public static int getCode()
		{
			return 35073;
		}

		public void read(MemoryStream msdata)
		{
			this.level = proto_util.readInt(msdata);
			this.exp = proto_util.readUInt(msdata);
		}
	}
}
