/*
 * Decodes message 35076 as a single list of uints, read by readLoopUInt into soulList.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BloodSoulInfoMsg_137_4 : BaseProto
	{
		public List<uint> soulList = new List<uint>();
		
		public BloodSoulInfoMsg_137_4()
		{
		}
		
		/// <summary>
		/// 137*256 + 4 = 35076.
		/// </summary>
		public static int getCode()
		{
			return 35076;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.soulList);
		}
	}
}
