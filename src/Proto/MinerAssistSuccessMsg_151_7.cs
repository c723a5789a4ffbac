/*
 * Decodes message 151/7 as a byte code, a ulong roleId and a uint rewardTime; the code and roleId
 * pair is read the same way as in 151/8.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MinerAssistSuccessMsg_151_7 : BaseProto
	{
		public byte code;
		public ulong roleId;
		public uint rewardTime;
		
		public MinerAssistSuccessMsg_151_7()
		{
		}
		
		/// <summary>
		/// 151*256 + 7 = 38663.
		/// </summary>
		public static int getCode()
		{
			return 38663;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUByte(msdata);
			this.roleId = proto_util.readULong(msdata);
			this.rewardTime = proto_util.readUInt(msdata);
		}
	}
}
