/*
 * Decodes message 130-1 into round, endTime, myTotalScore and a list of PRoleSurfaceInfo entries
 * read into finalWinner.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PubgInfoMsg_130_1 : BaseProto
	{
		public uint round;
		public int endTime;
		public uint myTotalScore;
		public List<PCustomDataType.PRoleSurfaceInfo> finalWinner = new List<PCustomDataType.PRoleSurfaceInfo>();
		
		public PubgInfoMsg_130_1()
		{
		}
		
		/// <summary>
		/// 130*256 + 1 = 33281.
		/// </summary>
		public static int getCode()
		{
			return 33281;
		}

		public void read(MemoryStream msdata)
		{
			this.round = proto_util.readUInt(msdata);
			// endTime is read as a signed 32-bit int, unlike the unsigned fields around it, so
			// negative values can arrive here.
			this.endTime = proto_util.readInt(msdata);
			this.myTotalScore = proto_util.readUInt(msdata);
			PCustomDataType.PRoleSurfaceInfo.readLoop(msdata, this.finalWinner);
		}
	}
}
