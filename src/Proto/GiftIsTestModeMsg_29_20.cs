/*
 * Decodes a message that carries a single boolean, status, read from the stream with
 * proto_util.readBool.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftIsTestModeMsg_29_20 : BaseProto
	{
		public bool status;
		
		public GiftIsTestModeMsg_29_20()
		{
		}
		
		/// <summary>
		/// 29*256 + 20 = 7444.
		/// </summary>
		public static int getCode()
		{
			return 7444;
		}

		public void read(MemoryStream msdata)
		{
			this.status = proto_util.readBool(msdata);
		}
	}
}
