/*
 * Fills list by passing the stream to PTeamSnapshot.readLoop. read does not clear list, so a
 * reused instance keeps earlier snapshots.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamViewListMsg_50_15 : BaseProto
	{
		public List<PCustomDataType.PTeamSnapshot> list = new List<PCustomDataType.PTeamSnapshot>();
		
		public TeamViewListMsg_50_15()
		{
		}
		
		/// <summary>
		/// 50*256 + 15 = 12815.
		/// </summary>
		public static int getCode()
		{
			return 12815;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PTeamSnapshot.readLoop(msdata, this.list);
		}
	}
}
