/*
 * Decodes a single ushort result code; unlike the messages with codes 7552 and 7556, no id follows
 * it, so read stops there.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftActMarryGetRewardMsg_29_130 : BaseProto
	{
		public ushort code;
		
		public GiftActMarryGetRewardMsg_29_130()
		{
		}
		
		/// <summary>
		/// 29*256 + 130 = 7554.
		/// </summary>
		public static int getCode()
		{
			return 7554;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
