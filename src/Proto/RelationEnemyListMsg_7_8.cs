namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The players who attacked me, my revenge list (7-8).
	/// </summary>
	public class RelationEnemyListMsg_7_8 : BaseProto
	{
		public List<PCustomDataType.PRelationEnemy> list = new List<PCustomDataType.PRelationEnemy>();

		public RelationEnemyListMsg_7_8()
		{
		}

		/// <summary>
		/// 7*256 + 8 = 1800.
		/// </summary>
		public static int getCode()
		{
			return 1800;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PRelationEnemy.readLoop(msdata, this.list);
		}
	}
}
