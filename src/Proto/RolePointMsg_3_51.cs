/*
 * Decodes message 3-51 into a one-byte type (0 to 255) followed by an unsigned 32-bit point.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class RolePointMsg_3_51 : BaseProto
	{
		public byte type;
		public uint point;
		
		public RolePointMsg_3_51()
		{
		}
		
		/// <summary>
		/// 3*256 + 51 = 819.
		/// </summary>
		public static int getCode()
		{
			return 819;
		}

		public void read(MemoryStream msdata)
		{
			this.type = proto_util.readUByte(msdata);
			this.point = proto_util.readUInt(msdata);
		}
	}
}
