/*
 * Decodes message 151/6 as a byte code followed by a sequence of PMinerInfo entries that
 * PMinerInfo.readLoop puts into minerInfo, the same entry type used in 151/1.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MinerLeaguerDigOreMsg_151_6 : BaseProto
	{
		public byte code;
		public List<PCustomDataType.PMinerInfo> minerInfo = new List<PCustomDataType.PMinerInfo>();
		
		public MinerLeaguerDigOreMsg_151_6()
		{
		}
		
		/// <summary>
		/// 151*256 + 6 = 38662.
		/// </summary>
		public static int getCode()
		{
			return 38662;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUByte(msdata);
			PCustomDataType.PMinerInfo.readLoop(msdata, this.minerInfo);
		}
	}
}
