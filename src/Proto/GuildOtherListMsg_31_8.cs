/*
 * Decodes message 7944 in the reverse arrangement of message 7943: read takes the uints page and
 * sum first, then PGuildBase.readLoop fills list from the rest of the body.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildOtherListMsg_31_8 : BaseProto
	{
		public uint page;
		public uint sum;
		public List<PCustomDataType.PGuildBase> list = new List<PCustomDataType.PGuildBase>();
		
		public GuildOtherListMsg_31_8()
		{
		}
		
		/// <summary>
		/// 31*256 + 8 = 7944.
		/// </summary>
		public static int getCode()
		{
			return 7944;
		}

		public void read(MemoryStream msdata)
		{
			this.page = proto_util.readUInt(msdata);
			this.sum = proto_util.readUInt(msdata);
			PCustomDataType.PGuildBase.readLoop(msdata, this.list);
		}
	}
}
