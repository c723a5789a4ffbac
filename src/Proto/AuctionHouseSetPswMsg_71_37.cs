namespace Proto
{
	using System.IO;

	/// <summary>
	/// 设置交易密码: the answer to setting the trade password (71_37, AuctionPasswordSetting). No message
	/// came with the game: the command (71_37) and the field layout (the code alone) were chosen from
	/// its users.
	/// </summary>
	public class AuctionHouseSetPswMsg_71_37 : BaseProto
	{
		public ushort code;
		
		public AuctionHouseSetPswMsg_71_37()
		{
		}
		
		/// <summary>
		/// 71*256 + 37 = 18213.
		/// </summary>
		public static int getCode()
		{
			return 18213;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
