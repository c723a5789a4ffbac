namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The answer to the hiring (GuildMode.Hiring): a code, 0 when the guild's fund paid the
	/// hiring, which GuildMode.UpdateHiringSuccess takes from the fund; no message class came with
	/// the first commit, the layout is chosen.
	/// </summary>
	public class GuildHiringMsg_31_21 : BaseProto
	{
		public ushort code;
		
		public GuildHiringMsg_31_21()
		{
		}
		
		/// <summary>
		/// 31*256 + 21 = 7957.
		/// </summary>
		public static int getCode()
		{
			return 7957;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
