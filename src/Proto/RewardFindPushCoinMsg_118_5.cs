/*
 * Decodes message 118-5, whose body is one unsigned 32-bit value; 30213 equals
 * ProtoID.REWARD_FIND_UpdatePushCoin_INFO_MSGS_118_5.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class RewardFindPushCoinMsg_118_5 : BaseProto
	{
		public uint value;
		
		public RewardFindPushCoinMsg_118_5()
		{
		}
		
		/// <summary>
		/// 118*256 + 5 = 30213.
		/// </summary>
		public static int getCode()
		{
			return 30213;
		}

		public void read(MemoryStream msdata)
		{
			this.value = proto_util.readUInt(msdata);
		}
	}
}
