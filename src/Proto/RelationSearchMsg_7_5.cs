/*
 * Decodes message 7-5 into a 16-bit code followed by a list of PRelationNear entries, the same
 * entry type that message 7-6 uses.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The players whose name matches a search (7-5).
	/// </summary>
	public class RelationSearchMsg_7_5 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PRelationNear> list = new List<PCustomDataType.PRelationNear>();

		public RelationSearchMsg_7_5()
		{
		}

		/// <summary>
		/// 7*256 + 5 = 1797.
		/// </summary>
		public static int getCode()
		{
			return 1797;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// The list starts right after the 2-byte-wide code field, so readLoop must run after
			// code is read.
			PCustomDataType.PRelationNear.readLoop(msdata, this.list);
		}
	}
}
