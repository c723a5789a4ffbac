/*
 * Decodes message 14088 with the same layout as message 14089: read only lets
 * PGuildWarApply.readLoop fill list, with no fields before it.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildWarApplyListMsg_55_8 : BaseProto
	{
		public List<PCustomDataType.PGuildWarApply> list = new List<PCustomDataType.PGuildWarApply>();
		
		public GuildWarApplyListMsg_55_8()
		{
		}
		
		/// <summary>
		/// 55*256 + 8 = 14088.
		/// </summary>
		public static int getCode()
		{
			return 14088;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildWarApply.readLoop(msdata, this.list);
		}
	}
}
