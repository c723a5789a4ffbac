/*
 * Reads two uints in order, opType and then bossId; swapping the reads would swap the two values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WildLeaderFocusMsg_135_8 : BaseProto
	{
		public uint opType;
		public uint bossId;
		
		public WildLeaderFocusMsg_135_8()
		{
		}
		
		/// <summary>
		/// 135*256 + 8 = 34568.
		/// </summary>
		public static int getCode()
		{
			return 34568;
		}

		public void read(MemoryStream msdata)
		{
			this.opType = proto_util.readUInt(msdata);
			this.bossId = proto_util.readUInt(msdata);
		}
	}
}
