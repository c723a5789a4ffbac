/*
 * Decodes message 7499: a ushort code, a signed int type and a uint index.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftRechargeGiftRewardMsg_29_75 : BaseProto
	{
		public ushort code;
		public int type;
		public uint index;
		
		public GiftRechargeGiftRewardMsg_29_75()
		{
		}
		
		/// <summary>
		/// 29*256 + 75 = 7499.
		/// </summary>
		public static int getCode()
		{
			return 7499;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// type uses the signed readInt while index uses readUInt. Swapping the readers would
			// misread negative or very large values.
			this.type = proto_util.readInt(msdata);
			this.index = proto_util.readUInt(msdata);
		}
	}
}
