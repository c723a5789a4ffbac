/*
 * Decodes a block of PStarMazeInfo entries into list, followed by a uint remainTime.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class StarMazeActivityInfoMsg_74_8 : BaseProto
	{
		public List<PCustomDataType.PStarMazeInfo> list = new List<PCustomDataType.PStarMazeInfo>();
		public uint remainTime;
		
		public StarMazeActivityInfoMsg_74_8()
		{
		}
		
		/// <summary>
		/// 74*256 + 8 = 18952.
		/// </summary>
		public static int getCode()
		{
			return 18952;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PStarMazeInfo.readLoop(msdata, this.list);
			// remainTime is read only after PStarMazeInfo.readLoop has consumed every entry.
			this.remainTime = proto_util.readUInt(msdata);
		}
	}
}
