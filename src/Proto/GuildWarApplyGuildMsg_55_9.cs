/*
 * Decodes message 14089, whose body is only a sequence of PGuildWarApply entries that read passes
 * to PGuildWarApply.readLoop to fill list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildWarApplyGuildMsg_55_9 : BaseProto
	{
		public List<PCustomDataType.PGuildWarApply> list = new List<PCustomDataType.PGuildWarApply>();
		
		public GuildWarApplyGuildMsg_55_9()
		{
		}
		
		/// <summary>
		/// 55*256 + 9 = 14089.
		/// </summary>
		public static int getCode()
		{
			return 14089;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PGuildWarApply.readLoop(msdata, this.list);
		}
	}
}
