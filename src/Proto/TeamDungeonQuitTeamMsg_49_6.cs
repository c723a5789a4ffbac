/*
 * Reads one uint into reason; this single value is the whole body that read consumes from the
 * stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonQuitTeamMsg_49_6 : BaseProto
	{
		public uint reason;
		
		public TeamDungeonQuitTeamMsg_49_6()
		{
		}
		
		/// <summary>
		/// 49*256 + 6 = 12550.
		/// </summary>
		public static int getCode()
		{
			return 12550;
		}

		public void read(MemoryStream msdata)
		{
			this.reason = proto_util.readUInt(msdata);
		}
	}
}
