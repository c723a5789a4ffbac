/*
 * Decodes message 7942 from two nested records. Read first has info, a PGuildBase, decode itself,
 * then other, so the two read calls must stay in this order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GuildBasicInfoMsg_31_6 : BaseProto
	{
		public PCustomDataType.PGuildBase info = new PCustomDataType.PGuildBase();
		public PCustomDataType.PGuildBasicInfoOther other = new PCustomDataType.PGuildBasicInfoOther();
		
		public GuildBasicInfoMsg_31_6()
		{
		}
		
		/// <summary>
		/// 31*256 + 6 = 7942.
		/// </summary>
		public static int getCode()
		{
			return 7942;
		}

		public void read(MemoryStream msdata)
		{
			this.info.read(msdata);
			this.other.read(msdata);
		}
	}
}
