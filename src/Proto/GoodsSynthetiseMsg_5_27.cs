/*
 * Decodes message 1307: read takes a ushort code and then the isSuccess flag through
 * proto_util.readBool, in that fixed order from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GoodsSynthetiseMsg_5_27 : BaseProto
	{
		public ushort code;
		public bool isSuccess;
		
		public GoodsSynthetiseMsg_5_27()
		{
		}
		
		/// <summary>
		/// 5*256 + 27 = 1307.
		/// </summary>
		public static int getCode()
		{
			return 1307;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.isSuccess = proto_util.readBool(msdata);
		}
	}
}
