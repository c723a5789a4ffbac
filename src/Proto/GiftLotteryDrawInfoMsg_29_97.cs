/*
 * Decodes draw state in which lists and scalars alternate: myNumList, remainDrawTimes, historyLog,
 * drawTimes, myDrawTimes and drawLog. Each list must be fully consumed before the scalar after it,
 * since every read starts where the previous one stopped. drawTimes and myDrawTimes are both
 * unsigned 32-bit, so only their read order tells them apart.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftLotteryDrawInfoMsg_29_97 : BaseProto
	{
		public List<uint> myNumList = new List<uint>();
		public uint remainDrawTimes;
		public List<PCustomDataType.PLotteryHistoryLog> historyLog = new List<PCustomDataType.PLotteryHistoryLog>();
		public uint drawTimes;
		public uint myDrawTimes;
		public List<PCustomDataType.PLotteryDrawLog> drawLog = new List<PCustomDataType.PLotteryDrawLog>();
		
		public GiftLotteryDrawInfoMsg_29_97()
		{
		}
		
		/// <summary>
		/// 29*256 + 97 = 7521.
		/// </summary>
		public static int getCode()
		{
			return 7521;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.myNumList);
			this.remainDrawTimes = proto_util.readUInt(msdata);
			PCustomDataType.PLotteryHistoryLog.readLoop(msdata, this.historyLog);
			this.drawTimes = proto_util.readUInt(msdata);
			this.myDrawTimes = proto_util.readUInt(msdata);
			PCustomDataType.PLotteryDrawLog.readLoop(msdata, this.drawLog);
		}
	}
}
