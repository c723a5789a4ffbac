/*
 * Reads one uint into leaderName, so the field holds a number rather than text; nothing else is
 * read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamRejectJoinMsg_50_19 : BaseProto
	{
		public uint leaderName;
		
		public TeamRejectJoinMsg_50_19()
		{
		}
		
		/// <summary>
		/// 50*256 + 19 = 12819.
		/// </summary>
		public static int getCode()
		{
			return 12819;
		}

		public void read(MemoryStream msdata)
		{
			this.leaderName = proto_util.readUInt(msdata);
		}
	}
}
