/*
 * Decodes message 156_2, whose body is only a list of PRankZorkDoor rows filled by readLoop.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class ZorkDoorOccupyRankMsg_156_2 : BaseProto
	{
		public List<PCustomDataType.PRankZorkDoor> rankList = new List<PCustomDataType.PRankZorkDoor>();
		
		public ZorkDoorOccupyRankMsg_156_2()
		{
		}
		
		/// <summary>
		/// 156*256 + 2 = 39938.
		/// </summary>
		public static int getCode()
		{
			return 39938;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PRankZorkDoor.readLoop(msdata, this.rankList);
		}
	}
}
