/*
 * Decodes message 36355 as a byte count, a uint addRate and a list of PKeyValue entries read into
 * rewardList.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class CampfireAddInfoMsg_142_3 : BaseProto
	{
		public byte count;
		public uint addRate;
		public List<PCustomDataType.PKeyValue> rewardList = new List<PCustomDataType.PKeyValue>();
		
		public CampfireAddInfoMsg_142_3()
		{
		}
		
		/// <summary>
		/// 142*256 + 3 = 36355.
		/// </summary>
		public static int getCode()
		{
			return 36355;
		}

		public void read(MemoryStream msdata)
		{
			// count is read as its own field before the list and is not passed to the list reader.
			this.count = proto_util.readUByte(msdata);
			this.addRate = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.rewardList);
		}
	}
}
