namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The guild's prayers, a tier each, and the player's position (the answer to
	/// GuildMode.RequestPrayInfo), read by GuildMode.UpdatePrayInfo; no message class came with the
	/// first commit, the layout is chosen.
	/// </summary>
	public class GuildPrayInfoMsg_31_82 : BaseProto
	{
		public List<PCustomDataType.PPrayInfo> prayInfo = new List<PCustomDataType.PPrayInfo>();
		public byte pos;
		
		public GuildPrayInfoMsg_31_82()
		{
		}
		
		/// <summary>
		/// 31*256 + 82 = 8018.
		/// </summary>
		public static int getCode()
		{
			return 8018;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PPrayInfo.readLoop(msdata, this.prayInfo);
			this.pos = proto_util.readUByte(msdata);
		}
	}
}
