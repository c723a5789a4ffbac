/*
 * Reads one uint into name, so name holds a number here, not text; no other bytes are consumed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonRecvPraiseMsg_49_17 : BaseProto
	{
		public uint name;
		
		public TeamDungeonRecvPraiseMsg_49_17()
		{
		}
		
		/// <summary>
		/// 49*256 + 17 = 12561.
		/// </summary>
		public static int getCode()
		{
			return 12561;
		}

		public void read(MemoryStream msdata)
		{
			this.name = proto_util.readUInt(msdata);
		}
	}
}
