/*
 * Decodes reply 11552. The payload is one uint, read into diam, and nothing else is consumed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayPayResultMsg_45_32 : BaseProto
	{
		public uint diam;
		
		public PayPayResultMsg_45_32()
		{
		}
		
		/// <summary>
		/// 45*256 + 32 = 11552.
		/// </summary>
		public static int getCode()
		{
			return 11552;
		}

		public void read(MemoryStream msdata)
		{
			this.diam = proto_util.readUInt(msdata);
		}
	}
}
