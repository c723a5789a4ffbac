/*
 * Decodes a reply that contains only an unsigned 16-bit code, taken from the stream with one read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftGetVipPayRewardMsg_29_10 : BaseProto
	{
		public ushort code;
		
		public GiftGetVipPayRewardMsg_29_10()
		{
		}
		
		/// <summary>
		/// 29*256 + 10 = 7434.
		/// </summary>
		public static int getCode()
		{
			return 7434;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
