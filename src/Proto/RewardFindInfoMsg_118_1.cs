/*
 * Decodes message 118-1 into a 16-bit code, a 32-bit value and a list of PRewardFind entries; its
 * code matches ProtoID.REWARD_FIND_INFO_MSGS_118_1.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class RewardFindInfoMsg_118_1 : BaseProto
	{
		public ushort code;
		public uint value;
		public List<PCustomDataType.PRewardFind> list = new List<PCustomDataType.PRewardFind>();
		
		public RewardFindInfoMsg_118_1()
		{
		}
		
		/// <summary>
		/// 118*256 + 1 = 30209.
		/// </summary>
		public static int getCode()
		{
			return 30209;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.value = proto_util.readUInt(msdata);
			PCustomDataType.PRewardFind.readLoop(msdata, this.list);
		}
	}
}
