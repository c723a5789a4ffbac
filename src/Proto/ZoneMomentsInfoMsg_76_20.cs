/*
 * Decodes message 76_20, whose body is one unsigned short named cd.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZoneMomentsInfoMsg_76_20 : BaseProto
	{
		public ushort cd;
		
		public ZoneMomentsInfoMsg_76_20()
		{
		}
		
		/// <summary>
		/// 76*256 + 20 = 19476.
		/// </summary>
		public static int getCode()
		{
			return 19476;
		}

		public void read(MemoryStream msdata)
		{
			this.cd = proto_util.readUShort(msdata);
		}
	}
}
