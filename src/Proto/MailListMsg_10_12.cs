namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The mail box's list. No mail message came with the game: the command (10_12, unused by
	/// anything else in module 10, beside the announcements' 10_54) and the field layout were
	/// chosen from its users, MailBoxListVo's total count and mail list (PMailBasicInfo rows, whose
	/// status and type MailConst reads as read and attachment states). Asked by
	/// MailMode.GetMailList.
	/// </summary>
	public class MailListMsg_10_12 : BaseProto
	{
		public uint totalCount;
		public List<PCustomDataType.PMailBasicInfo> list = new List<PCustomDataType.PMailBasicInfo>();

		public MailListMsg_10_12()
		{
		}

		/// <summary>
		/// 10*256 + 12 = 2572.
		/// </summary>
		public static int getCode()
		{
			return 2572;
		}

		public void read(MemoryStream msdata)
		{
			this.totalCount = proto_util.readUInt(msdata);
			PCustomDataType.PMailBasicInfo.readLoop(msdata, this.list);
		}
	}
}
