/*
 * Decodes a ushort code followed by a block of PTeamApply entries, which PTeamApply.readLoop reads
 * into list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamApplyListMsg_50_9 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PTeamApply> list = new List<PCustomDataType.PTeamApply>();
		
		public TeamApplyListMsg_50_9()
		{
		}
		
		/// <summary>
		/// 50*256 + 9 = 12809.
		/// </summary>
		public static int getCode()
		{
			return 12809;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// Has to come after code, because the apply entries follow the ushort in the stream.
			PCustomDataType.PTeamApply.readLoop(msdata, this.list);
		}
	}
}
