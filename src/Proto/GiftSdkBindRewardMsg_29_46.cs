/*
 * Decodes message 7470: a ushort code followed by one byte rewardState, kept as a raw byte value.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftSdkBindRewardMsg_29_46 : BaseProto
	{
		public ushort code;
		public byte rewardState;
		
		public GiftSdkBindRewardMsg_29_46()
		{
		}
		
		/// <summary>
		/// 29*256 + 46 = 7470.
		/// </summary>
		public static int getCode()
		{
			return 7470;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.rewardState = proto_util.readUByte(msdata);
		}
	}
}
