namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The players asking to join the guild (the answer to GuildMode.VerifyGuildList), read by
	/// GuildMode.SetVerifyList; no message class came with the first commit, the layout is chosen.
	/// </summary>
	public class GuildVerifyListMsg_31_12 : BaseProto
	{
		public List<PCustomDataType.PGuildApplyMember> list = new List<PCustomDataType.PGuildApplyMember>();
		
		public GuildVerifyListMsg_31_12()
		{
		}
		
		/// <summary>
		/// 31*256 + 12 = 7948.
		/// </summary>
		public static int getCode()
		{
			return 7948;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildApplyMember.readLoop(msdata, this.list);
		}
	}
}
