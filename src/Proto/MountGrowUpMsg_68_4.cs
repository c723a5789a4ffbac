/*
 * Decodes reply 17412. The payload is one uint, read into grow, and nothing else is consumed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MountGrowUpMsg_68_4 : BaseProto
	{
		public uint grow;
		
		public MountGrowUpMsg_68_4()
		{
		}
		
		/// <summary>
		/// 68*256 + 4 = 17412.
		/// </summary>
		public static int getCode()
		{
			return 17412;
		}

		public void read(MemoryStream msdata)
		{
			this.grow = proto_util.readUInt(msdata);
		}
	}
}
