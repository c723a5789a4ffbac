/*
 * Decodes message 151/1, the largest in the 151 group, into fourteen fields read strictly in
 * order. Six fixed fields come first, then two variable-length sequences (PMinerInfo into
 * minerInfo, PKeyValue into rewardList), then six more fixed fields. Because the sequences sit in
 * the middle, the later reads for minerNum through assisted land correctly only if both readLoop
 * calls consume exactly their own entries.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MinerInfoMsg_151_1 : BaseProto
	{
		public byte code;
		public uint isAid;
		public uint count;
		public byte minerQuality;
		public uint remainTime;
		public uint sum;
		public List<PCustomDataType.PMinerInfo> minerInfo = new List<PCustomDataType.PMinerInfo>();
		public List<PCustomDataType.PKeyValue> rewardList = new List<PCustomDataType.PKeyValue>();
		public byte minerNum;
		public byte isLeagueHelped;
		public ulong startTime;
		public ulong overTime;
		public uint cost;
		public uint assisted;
		
		public MinerInfoMsg_151_1()
		{
		}
		
		/// <summary>
		/// 151*256 + 1 = 38657.
		/// </summary>
		public static int getCode()
		{
			return 38657;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUByte(msdata);
			this.isAid = proto_util.readUInt(msdata);
			this.count = proto_util.readUInt(msdata);
			this.minerQuality = proto_util.readUByte(msdata);
			this.remainTime = proto_util.readUInt(msdata);
			this.sum = proto_util.readUInt(msdata);
			PCustomDataType.PMinerInfo.readLoop(msdata, this.minerInfo);
			PCustomDataType.PKeyValue.readLoop(msdata, this.rewardList);
			this.minerNum = proto_util.readUByte(msdata);
			this.isLeagueHelped = proto_util.readUByte(msdata);
			// startTime and overTime are read as ulongs, the only 64-bit fields in this message.
			this.startTime = proto_util.readULong(msdata);
			this.overTime = proto_util.readULong(msdata);
			this.cost = proto_util.readUInt(msdata);
			this.assisted = proto_util.readUInt(msdata);
		}
	}
}
