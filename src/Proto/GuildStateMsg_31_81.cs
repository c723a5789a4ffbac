namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The guild's notice states, each an id and its value (the answer to GuildControl.Request_31_81),
	/// read by GuildMode.UpdateState; no message class came with the first commit, the layout is chosen.
	/// </summary>
	public class GuildStateMsg_31_81 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> states = new List<PCustomDataType.PKeyValue>();
		
		public GuildStateMsg_31_81()
		{
		}
		
		/// <summary>
		/// 31*256 + 81 = 8017.
		/// </summary>
		public static int getCode()
		{
			return 8017;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, this.states);
		}
	}
}
