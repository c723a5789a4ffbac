namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The answer to searching a guild by its id. Its command and field layout were chosen from its
	/// users: GuildMode.FindGuildByGuildId(guildId) asks it, and GuildMode.SetFindGuild(PGuildBase)
	/// takes the one guild found, after a result code as the module's other answers carry; a refusal
	/// carries the code alone.
	/// </summary>
	public class GuildFindMsg_31_20 : BaseProto
	{
		public ushort code;
		public PCustomDataType.PGuildBase guild = new PCustomDataType.PGuildBase();
		
		public GuildFindMsg_31_20()
		{
		}
		
		/// <summary>
		/// 31*256 + 20 = 7956.
		/// </summary>
		public static int getCode()
		{
			return 7956;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			if (this.code == 0)
			{
				this.guild.read(msdata);
			}
		}
	}
}
