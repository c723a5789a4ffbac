namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The answer to the guild's daily sign-in (GuildControl.Request_31_78): a code, 0 when signed,
	/// which closes the sign-in state (GuildMode.UpdateState 1); no message class came with the first
	/// commit, the layout is chosen.
	/// </summary>
	public class GuildSignMsg_31_78 : BaseProto
	{
		public ushort code;
		
		public GuildSignMsg_31_78()
		{
		}
		
		/// <summary>
		/// 31*256 + 78 = 8014.
		/// </summary>
		public static int getCode()
		{
			return 8014;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
