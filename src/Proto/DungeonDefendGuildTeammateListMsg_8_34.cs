/*
 * Decodes one page of defend guild teammates: a result code, the looped teammate list, then page
 * and pageSum as unsigned bytes read after every list entry.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonDefendGuildTeammateListMsg_8_34 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PDefendTeammate> list = new List<PCustomDataType.PDefendTeammate>();
		public byte page;
		public byte pageSum;
		
		public DungeonDefendGuildTeammateListMsg_8_34()
		{
		}
		
		/// <summary>
		/// 8*256 + 34 = 2082.
		/// </summary>
		public static int getCode()
		{
			return 2082;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PDefendTeammate.readLoop(msdata, this.list);
			this.page = proto_util.readUByte(msdata);
			this.pageSum = proto_util.readUByte(msdata);
		}
	}
}
