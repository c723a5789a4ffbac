/*
 * Decodes message 14091: read takes a uint round, a one-byte stage and a uint win, so the byte
 * sits between the two uints.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildWarBetMsg_55_11 : BaseProto
	{
		public uint round;
		public byte stage;
		public uint win;
		
		public GuildWarBetMsg_55_11()
		{
		}
		
		/// <summary>
		/// 55*256 + 11 = 14091.
		/// </summary>
		public static int getCode()
		{
			return 14091;
		}

		public void read(MemoryStream msdata)
		{
			this.round = proto_util.readUInt(msdata);
			this.stage = proto_util.readUByte(msdata);
			this.win = proto_util.readUInt(msdata);
		}
	}
}
