namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The players who asked to be my friend (7-7, also pushed when one asks).
	/// </summary>
	public class RelationApplyListMsg_7_7 : BaseProto
	{
		public List<PCustomDataType.PRelationApply> list = new List<PCustomDataType.PRelationApply>();

		public RelationApplyListMsg_7_7()
		{
		}

		/// <summary>
		/// 7*256 + 7 = 1799.
		/// </summary>
		public static int getCode()
		{
			return 1799;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PRelationApply.readLoop(msdata, this.list);
		}
	}
}
