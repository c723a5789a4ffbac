namespace Proto
{
	using System.IO;

	/// <summary>
	/// 修改交易密码: the answer to changing the trade password (71_38, AuctionPswModify). No message came
	/// with the game: the command (71_38) and the field layout (the code alone) were chosen from its
	/// users.
	/// </summary>
	public class AuctionHouseModifyPswMsg_71_38 : BaseProto
	{
		public ushort code;
		
		public AuctionHouseModifyPswMsg_71_38()
		{
		}
		
		/// <summary>
		/// 71*256 + 38 = 18214.
		/// </summary>
		public static int getCode()
		{
			return 18214;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
