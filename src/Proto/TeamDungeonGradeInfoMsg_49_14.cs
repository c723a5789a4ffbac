/*
 * Fills list by handing the stream to PMemberGrade.readLoop. list is created once at construction
 * and read never clears it first.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonGradeInfoMsg_49_14 : BaseProto
	{
		public List<PCustomDataType.PMemberGrade> list = new List<PCustomDataType.PMemberGrade>();
		
		public TeamDungeonGradeInfoMsg_49_14()
		{
		}
		
		/// <summary>
		/// 49*256 + 14 = 12558.
		/// </summary>
		public static int getCode()
		{
			return 12558;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMemberGrade.readLoop(msdata, this.list);
		}
	}
}
