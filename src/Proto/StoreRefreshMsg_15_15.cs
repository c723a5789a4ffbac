namespace Proto
{
	using System.IO;

	/// <summary>
	/// The answer to refreshing a currency shop. No message came with the game for it: the command
	/// (15_15, unused in module 15) and the field layout were chosen from its user,
	/// StoreControl.RefreshStore(shopType): a result code (an error code when refused, such as too
	/// little money for the refresh); the refreshed goods follow as 15_13.
	/// </summary>
	public class StoreRefreshMsg_15_15 : BaseProto
	{
		public ushort code;

		public StoreRefreshMsg_15_15()
		{
		}

		/// <summary>
		/// 15*256 + 15 = 3855.
		/// </summary>
		public static int getCode()
		{
			return 3855;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
