/*
 * Decodes message 7-6, whose body is only a list of PRelationNear entries that readLoop reads into
 * list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The players near me (7-6).
	/// </summary>
	public class RelationNearMsg_7_6 : BaseProto
	{
		public List<PCustomDataType.PRelationNear> list = new List<PCustomDataType.PRelationNear>();

		public RelationNearMsg_7_6()
		{
		}

		/// <summary>
		/// 7*256 + 6 = 1798.
		/// </summary>
		public static int getCode()
		{
			return 1798;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PRelationNear.readLoop(msdata, this.list);
		}
	}
}
