/*
 * Decodes message 9484 as a ulong roleId followed by a single byte lvl, read in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AchieveUpdateTitleMsg_37_12 : BaseProto
	{
		public ulong roleId;
		public byte lvl;
		
		public AchieveUpdateTitleMsg_37_12()
		{
		}
		
		/// <summary>
		/// 37*256 + 12 = 9484.
		/// </summary>
		public static int getCode()
		{
			return 9484;
		}

		public void read(MemoryStream msdata)
		{
			this.roleId = proto_util.readULong(msdata);
			this.lvl = proto_util.readUByte(msdata);
		}
	}
}
