namespace Proto
{
	using System.IO;

	/// <summary>
	/// The answer to claiming a mail's attachment: a result code as other modules' answers carry,
	/// and the mail's id, whose attachment state becomes MailConst.attachStatus.HasGetAttachment.
	/// The command (10_14, unused by anything else in module 10) was chosen as 10_12's; asked by
	/// MailMode.GetAttachment(id).
	/// </summary>
	public class MailAttachMsg_10_14 : BaseProto
	{
		public ushort code;
		public uint id;

		public MailAttachMsg_10_14()
		{
		}

		/// <summary>
		/// 10*256 + 14 = 2574.
		/// </summary>
		public static int getCode()
		{
			return 2574;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUInt(msdata);
		}
	}
}
