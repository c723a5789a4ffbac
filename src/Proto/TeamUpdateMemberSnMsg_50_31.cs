/*
 * Reads a ulong roleId and then a uint sn. roleId is 64-bit here, so it must not be read as a
 * uint.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamUpdateMemberSnMsg_50_31 : BaseProto
	{
		public ulong roleId;
		public uint sn;
		
		public TeamUpdateMemberSnMsg_50_31()
		{
		}
		
		/// <summary>
		/// 50*256 + 31 = 12831.
		/// </summary>
		public static int getCode()
		{
			return 12831;
		}

		public void read(MemoryStream msdata)
		{
			this.roleId = proto_util.readULong(msdata);
			this.sn = proto_util.readUInt(msdata);
		}
	}
}
