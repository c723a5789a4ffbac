/*
 * Decodes two single bytes, grade then isNewGrade, followed by a run of PKeyValue64 entries that
 * PKeyValue64.readLoop places into list. The list starts empty rather than null.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonExpDungeonResultMsg_8_73 : BaseProto
	{
		public byte grade;
		public byte isNewGrade;
		public List<PCustomDataType.PKeyValue64> list = new List<PCustomDataType.PKeyValue64>();
		
		public DungeonExpDungeonResultMsg_8_73()
		{
		}
		
		/// <summary>
		/// 8*256 + 73 = 2121.
		/// </summary>
		public static int getCode()
		{
			return 2121;
		}

		public void read(MemoryStream msdata)
		{
			this.grade = proto_util.readUByte(msdata);
			this.isNewGrade = proto_util.readUByte(msdata);
			PCustomDataType.PKeyValue64.readLoop(msdata, this.list);
		}
	}
}
