/*
 * Decodes reply 17413: a ushort code followed by a uint mountId, read in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MountInUseMsg_68_5 : BaseProto
	{
		public ushort code;
		public uint mountId;
		
		public MountInUseMsg_68_5()
		{
		}
		
		/// <summary>
		/// 68*256 + 5 = 17413.
		/// </summary>
		public static int getCode()
		{
			return 17413;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.mountId = proto_util.readUInt(msdata);
		}
	}
}
