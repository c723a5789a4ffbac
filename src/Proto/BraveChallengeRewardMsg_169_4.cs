/*
 * Decodes message 43268 as a ushort followed by two single bytes, rewardState and then stage.
 * Swapping the byte reads would swap those two values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BraveChallengeRewardMsg_169_4 : BaseProto
	{
		public ushort code;
		public byte rewardState;
		public byte stage;
		
		public BraveChallengeRewardMsg_169_4()
		{
		}
		
		/// <summary>
		/// 169*256 + 4 = 43268.
		/// </summary>
		public static int getCode()
		{
			return 43268;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.rewardState = proto_util.readUByte(msdata);
			this.stage = proto_util.readUByte(msdata);
		}
	}
}
