/*
 * Passes the stream to PRobot.readLoop to fill list. read never clears list, so reusing an
 * instance keeps earlier robots.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonMirrorMsg_49_19 : BaseProto
	{
		public List<PCustomDataType.PRobot> list = new List<PCustomDataType.PRobot>();
		
		public TeamDungeonMirrorMsg_49_19()
		{
		}
		
		/// <summary>
		/// 49*256 + 19 = 12563.
		/// </summary>
		public static int getCode()
		{
			return 12563;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PRobot.readLoop(msdata, this.list);
		}
	}
}
