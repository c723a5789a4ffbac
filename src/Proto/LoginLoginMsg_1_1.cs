namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Answer to the account login: code 0 and the account's roles on this server (the list may
	/// be empty), with the server's open day and whether payment is open.
	/// </summary>
	public class LoginLoginMsg_1_1 : BaseProto
	{
		public ushort code;
		public ushort serverOpenedDay;
		public bool paymentOpened;
		public List<PCustomDataType.PLoginInfo> list = new List<PCustomDataType.PLoginInfo>();
		
		public LoginLoginMsg_1_1()
		{
		}
		
		/// <summary>
		/// 1*256 + 1 = 257.
		/// </summary>
		public static int getCode()
		{
			return 257;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.serverOpenedDay = proto_util.readUShort(msdata);
			this.paymentOpened = proto_util.readBool(msdata);
			PCustomDataType.PLoginInfo.readLoop(msdata, this.list);
		}
	}
}
