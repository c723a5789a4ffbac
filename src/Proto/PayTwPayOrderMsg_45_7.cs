/*
 * Decodes message 45-7, whose body is a single string read into order, which holds an empty string
 * until read is called.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PayTwPayOrderMsg_45_7 : BaseProto
	{
		public string order = string.Empty;
		
		public PayTwPayOrderMsg_45_7()
		{
		}
		
		/// <summary>
		/// 45*256 + 7 = 11527.
		/// </summary>
		public static int getCode()
		{
			return 11527;
		}

		public void read(MemoryStream msdata)
		{
			this.order = proto_util.readString(msdata);
		}
	}
}
