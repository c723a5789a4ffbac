/*
 * Decodes message 7986: read takes two uints, restBoxCount and then roleId, each starting where
 * the previous read stopped.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildPresentBoxMsg_31_50 : BaseProto
	{
		public uint restBoxCount;
		public uint roleId;
		
		public GuildPresentBoxMsg_31_50()
		{
		}
		
		/// <summary>
		/// 31*256 + 50 = 7986.
		/// </summary>
		public static int getCode()
		{
			return 7986;
		}

		public void read(MemoryStream msdata)
		{
			this.restBoxCount = proto_util.readUInt(msdata);
			this.roleId = proto_util.readUInt(msdata);
		}
	}
}
