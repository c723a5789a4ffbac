namespace Proto
{
	using System.IO;

	/// <summary>
	/// 交易密码信息: the answer to the password info (71_36, AuctionControl.requestPswInfo), and the
	/// server's answer to a trade (71_5, 71_30) whose password is wrong (a nonzero code then). No
	/// message came with the game: the command (71_36) and the field layout were chosen from its
	/// users, AuctionMode.isSetPsw and the refused trade's error code.
	/// </summary>
	public class AuctionHousePswInfoMsg_71_36 : BaseProto
	{
		public ushort code;
		public bool isSetPsw;
		
		public AuctionHousePswInfoMsg_71_36()
		{
		}
		
		/// <summary>
		/// 71*256 + 36 = 18212.
		/// </summary>
		public static int getCode()
		{
			return 18212;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.isSetPsw = proto_util.readBool(msdata);
		}
	}
}
