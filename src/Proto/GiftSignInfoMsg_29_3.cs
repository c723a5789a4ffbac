namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftSignInfoMsg_29_3 : BaseProto
	{
		/// <summary>
		/// Signed days of the month: bit 0 is day 1.
		/// </summary>
		public uint fatalism;
		/// <summary>
		/// 1: today can be signed.
		/// </summary>
		public int status;
		/// <summary>
		/// Today's day of the month (1-based).
		/// </summary>
		public byte day;
		/// <summary>
		/// Claimed milestone rewards: bit n-1 for the milestone of n signed days.
		/// </summary>
		public uint rewardState;
		/// <summary>
		/// The download (split package) gift is claimed.
		/// </summary>
		public bool splitStatus;
		
		public GiftSignInfoMsg_29_3()
		{
		}
		
		/// <summary>
		/// 29*256 + 3 = 7427.
		/// </summary>
		public static int getCode()
		{
			return 7427;
		}

		public void read(MemoryStream msdata)
		{
			this.fatalism = proto_util.readUInt(msdata);
			this.status = proto_util.readInt(msdata);
			this.day = proto_util.readUByte(msdata);
			this.rewardState = proto_util.readUInt(msdata);
			this.splitStatus = proto_util.readBool(msdata);
		}
	}
}
