/*
 * Decodes reply 3-60, whose whole body is one unsigned 16-bit value stored in code.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class RoleGetOffHookRewardMsg_3_60 : BaseProto
	{
		public ushort code;
		
		public RoleGetOffHookRewardMsg_3_60()
		{
		}
		
		/// <summary>
		/// 3*256 + 60 = 828.
		/// </summary>
		public static int getCode()
		{
			return 828;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
