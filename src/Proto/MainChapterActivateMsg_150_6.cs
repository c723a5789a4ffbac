/*
 * Decodes message 150/6, whose entire payload is one ushort stored in code; read performs no other
 * stream access.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MainChapterActivateMsg_150_6 : BaseProto
	{
		public ushort code;
		
		public MainChapterActivateMsg_150_6()
		{
		}
		
		/// <summary>
		/// 150*256 + 6 = 38406.
		/// </summary>
		public static int getCode()
		{
			return 38406;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
