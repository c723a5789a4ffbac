/*
 * Decodes message 7951: PGuildLog.readLoop fills list first, then read takes the uints page and
 * sum, which therefore sit after the log entries in the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildLogMsg_31_15 : BaseProto
	{
		public List<PCustomDataType.PGuildLog> list = new List<PCustomDataType.PGuildLog>();
		public uint page;
		public uint sum;
		
		public GuildLogMsg_31_15()
		{
		}
		
		/// <summary>
		/// 31*256 + 15 = 7951.
		/// </summary>
		public static int getCode()
		{
			return 7951;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildLog.readLoop(msdata, this.list);
			this.page = proto_util.readUInt(msdata);
			this.sum = proto_util.readUInt(msdata);
		}
	}
}
