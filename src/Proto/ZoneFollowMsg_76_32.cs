/*
 * Decodes message 76_32: a result code, then a role id read as a 32-bit uint, unlike the ulong
 * role ids in 76_1 and 76_37.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneFollowMsg_76_32 : BaseProto
	{
		public ushort code;
		public uint roleId;
		
		public ZoneFollowMsg_76_32()
		{
		}
		
		/// <summary>
		/// 76*256 + 32 = 19488.
		/// </summary>
		public static int getCode()
		{
			return 19488;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readUInt(msdata);
		}
	}
}
