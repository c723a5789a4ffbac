namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The guild's hiring cost and hirings left (the answer to GuildMode.GetHiringInfo), read by
	/// GuildMode.UpdateHiringInfo; no message class came with the first commit, the layout is chosen.
	/// </summary>
	public class GuildHiringInfoMsg_31_22 : BaseProto
	{
		public uint cost;
		public byte times;
		
		public GuildHiringInfoMsg_31_22()
		{
		}
		
		/// <summary>
		/// 31*256 + 22 = 7958.
		/// </summary>
		public static int getCode()
		{
			return 7958;
		}

		public void read(MemoryStream msdata)
		{
			this.cost = proto_util.readUInt(msdata);
			this.times = proto_util.readUByte(msdata);
		}
	}
}
