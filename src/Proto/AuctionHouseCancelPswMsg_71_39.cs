namespace Proto
{
	using System.IO;

	/// <summary>
	/// 取消交易密码: the answer to cancelling the trade password (71_39, AuctionPswCancel). No message came
	/// with the game: the command (71_39) and the field layout (the code alone) were chosen from its
	/// users.
	/// </summary>
	public class AuctionHouseCancelPswMsg_71_39 : BaseProto
	{
		public ushort code;
		
		public AuctionHouseCancelPswMsg_71_39()
		{
		}
		
		/// <summary>
		/// 71*256 + 39 = 18215.
		/// </summary>
		public static int getCode()
		{
			return 18215;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
