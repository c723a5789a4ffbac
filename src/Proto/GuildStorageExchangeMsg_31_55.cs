namespace Proto
{
	using System.IO;

	/// <summary>
	/// The answer to the guild storage's exchange (31_55, GuildControl.GuildStorageExchange). No
	/// exchange message came with the first commit: the command (31_55, unused by anything else in
	/// module 31) and the layout were chosen from its users: a code, then the storage left as its
	/// info (31_51) gives it, which GuildMode.UpdateDepotItems takes (UpdateStorageItemsInfo's update
	/// code is the log's, 51, on which the storage page redraws only its log).
	/// </summary>
	public class GuildStorageExchangeMsg_31_55 : BaseProto
	{
		public ushort code;
		public GuildStorageInfoMsg_31_51 info = new GuildStorageInfoMsg_31_51();
		
		public GuildStorageExchangeMsg_31_55()
		{
		}
		
		/// <summary>
		/// 31*256 + 55 = 7991.
		/// </summary>
		public static int getCode()
		{
			return 7991;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.info.read(msdata);
		}
	}
}
