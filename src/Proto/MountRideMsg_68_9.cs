/*
 * Decodes reply 17417: code as a ushort, then opt as a uint, in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MountRideMsg_68_9 : BaseProto
	{
		public ushort code;
		public uint opt;
		
		public MountRideMsg_68_9()
		{
		}
		
		/// <summary>
		/// 68*256 + 9 = 17417.
		/// </summary>
		public static int getCode()
		{
			return 17417;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.opt = proto_util.readUInt(msdata);
		}
	}
}
