/*
 * Fills list through PMemberDamage.readLoop on the same stream. The list is created once and read
 * does not clear it before filling.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonMemberDamageMsg_49_7 : BaseProto
	{
		public List<PCustomDataType.PMemberDamage> list = new List<PCustomDataType.PMemberDamage>();
		
		public TeamDungeonMemberDamageMsg_49_7()
		{
		}
		
		/// <summary>
		/// 49*256 + 7 = 12551.
		/// </summary>
		public static int getCode()
		{
			return 12551;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PMemberDamage.readLoop(msdata, this.list);
		}
	}
}
