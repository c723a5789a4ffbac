/*
 * Decodes message 7981: read takes the uints boxCount, boxCountMax and giftCount, then the
 * canGetGift flag through readBool, the last field in the body.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildWelfareMsg_31_45 : BaseProto
	{
		public uint boxCount;
		public uint boxCountMax;
		public uint giftCount;
		public bool canGetGift;
		
		public GuildWelfareMsg_31_45()
		{
		}
		
		/// <summary>
		/// 31*256 + 45 = 7981.
		/// </summary>
		public static int getCode()
		{
			return 7981;
		}

		public void read(MemoryStream msdata)
		{
			this.boxCount = proto_util.readUInt(msdata);
			this.boxCountMax = proto_util.readUInt(msdata);
			this.giftCount = proto_util.readUInt(msdata);
			this.canGetGift = proto_util.readBool(msdata);
		}
	}
}
