/*
 * Decodes the digger mystery reward state: maxTimes and times as unsigned ints, then a looped
 * reward list of simple goods read last.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DiggerJoinMysteryRewardMsg_67_7 : BaseProto
	{
		public uint maxTimes;
		public uint times;
		public List<PCustomDataType.PGoodsSimple> reward = new List<PCustomDataType.PGoodsSimple>();
		
		public DiggerJoinMysteryRewardMsg_67_7()
		{
		}
		
		/// <summary>
		/// 67*256 + 7 = 17159.
		/// </summary>
		public static int getCode()
		{
			return 17159;
		}

		public void read(MemoryStream msdata)
		{
			this.maxTimes = proto_util.readUInt(msdata);
			this.times = proto_util.readUInt(msdata);
			PCustomDataType.PGoodsSimple.readLoop(msdata, this.reward);
		}
	}
}
