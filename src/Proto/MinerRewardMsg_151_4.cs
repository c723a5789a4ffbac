/*
 * Decodes message 151/4: a byte code, a PKeyValue sequence into rewardList via PKeyValue.readLoop,
 * then a uint rewardTime and a byte equip. Both trailing fields follow the sequence, so where they
 * sit depends on how much the sequence consumed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MinerRewardMsg_151_4 : BaseProto
	{
		public byte code;
		public List<PCustomDataType.PKeyValue> rewardList = new List<PCustomDataType.PKeyValue>();
		public uint rewardTime;
		public byte equip;
		
		public MinerRewardMsg_151_4()
		{
		}
		
		/// <summary>
		/// 151*256 + 4 = 38660.
		/// </summary>
		public static int getCode()
		{
			return 38660;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUByte(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.rewardList);
			this.rewardTime = proto_util.readUInt(msdata);
			this.equip = proto_util.readUByte(msdata);
		}
	}
}
