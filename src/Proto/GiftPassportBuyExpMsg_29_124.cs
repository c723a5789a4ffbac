/*
 * Decodes message 7548. Its body is a single ushort code and nothing else, so read consumes one
 * value.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftPassportBuyExpMsg_29_124 : BaseProto
	{
		public ushort code;
		
		public GiftPassportBuyExpMsg_29_124()
		{
		}
		
		/// <summary>
		/// 29*256 + 124 = 7548.
		/// </summary>
		public static int getCode()
		{
			return 7548;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
