namespace Proto
{
	using System.IO;

	/// <summary>
	/// A mail read: its text and attached goods (PMail). The command (10_13, unused by anything
	/// else in module 10) was chosen as 10_12's; asked by MailMode.ReadMail(id), which marks the
	/// mail read (MailConst.readStatus).
	/// </summary>
	public class MailReadMsg_10_13 : BaseProto
	{
		public PCustomDataType.PMail mail = new PCustomDataType.PMail();

		public MailReadMsg_10_13()
		{
		}

		/// <summary>
		/// 10*256 + 13 = 2573.
		/// </summary>
		public static int getCode()
		{
			return 2573;
		}

		public void read(MemoryStream msdata)
		{
			this.mail.read(msdata);
		}
	}
}
