/*
 * Decodes message 7491: one byte day followed by two uint values, the second of which is
 * rewardState.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftSevenDayDailyRewardUpdateMsg_29_67 : BaseProto
	{
		/// <summary>
		/// Read as a single byte, so only values 0 to 255 can arrive.
		/// </summary>
		public byte day;
		public uint n;
		public uint rewardState;
		
		public GiftSevenDayDailyRewardUpdateMsg_29_67()
		{
		}
		
		/// <summary>
		/// 29*256 + 67 = 7491.
		/// </summary>
		public static int getCode()
		{
			return 7491;
		}

		public void read(MemoryStream msdata)
		{
			this.day = proto_util.readUByte(msdata);
			this.n = proto_util.readUInt(msdata);
			this.rewardState = proto_util.readUInt(msdata);
		}
	}
}
