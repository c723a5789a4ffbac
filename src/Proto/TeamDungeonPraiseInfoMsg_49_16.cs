/*
 * Reads one uint into num; no other bytes are consumed, so num is this message's only value.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonPraiseInfoMsg_49_16 : BaseProto
	{
		public uint num;
		
		public TeamDungeonPraiseInfoMsg_49_16()
		{
		}
		
		/// <summary>
		/// 49*256 + 16 = 12560.
		/// </summary>
		public static int getCode()
		{
			return 12560;
		}

		public void read(MemoryStream msdata)
		{
			this.num = proto_util.readUInt(msdata);
		}
	}
}
