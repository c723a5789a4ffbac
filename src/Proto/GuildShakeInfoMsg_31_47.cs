/*
 * Decodes message 7983: read takes the uint count first and the uint luckyNo second, both from the
 * current stream position onward.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildShakeInfoMsg_31_47 : BaseProto
	{
		public uint count;
		public uint luckyNo;
		
		public GuildShakeInfoMsg_31_47()
		{
		}
		
		/// <summary>
		/// 31*256 + 47 = 7983.
		/// </summary>
		public static int getCode()
		{
			return 7983;
		}

		public void read(MemoryStream msdata)
		{
			this.count = proto_util.readUInt(msdata);
			this.luckyNo = proto_util.readUInt(msdata);
		}
	}
}
