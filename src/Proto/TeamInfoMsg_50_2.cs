/*
 * Fills info through PTeam.read and then robotList through PRobot.readLoop. The robots are read
 * from wherever info's read leaves the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamInfoMsg_50_2 : BaseProto
	{
		public PCustomDataType.PTeam info = new PCustomDataType.PTeam();
		public List<PCustomDataType.PRobot> robotList = new List<PCustomDataType.PRobot>();
		
		public TeamInfoMsg_50_2()
		{
		}
		
		/// <summary>
		/// 50*256 + 2 = 12802.
		/// </summary>
		public static int getCode()
		{
			return 12802;
		}

		public void read(MemoryStream msdata)
		{
			this.info.read(msdata);
			PCustomDataType.PRobot.readLoop(msdata, this.robotList);
		}
	}
}
