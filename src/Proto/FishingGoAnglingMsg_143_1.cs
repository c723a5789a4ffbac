/*
 * Decodes a ushort code, a uint fishingStatus, and then a run of PKeyValue pairs into rewardList.
 * The list is read last and starts empty rather than null before read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FishingGoAnglingMsg_143_1 : BaseProto
	{
		public ushort code;
		public uint fishingStatus;
		public List<PCustomDataType.PKeyValue> rewardList = new List<PCustomDataType.PKeyValue>();
		
		public FishingGoAnglingMsg_143_1()
		{
		}
		
		/// <summary>
		/// 143*256 + 1 = 36609.
		/// </summary>
		public static int getCode()
		{
			return 36609;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.fishingStatus = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.rewardList);
		}
	}
}
