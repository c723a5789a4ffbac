/*
 * Decodes message 135_9, which carries only one unsigned boss id, read with readUInt.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WildLeaderRebornNoticeMsg_135_9 : BaseProto
	{
		public uint bossId;
		
		public WildLeaderRebornNoticeMsg_135_9()
		{
		}
		
		/// <summary>
		/// 135*256 + 9 = 34569.
		/// </summary>
		public static int getCode()
		{
			return 34569;
		}

		public void read(MemoryStream msdata)
		{
			this.bossId = proto_util.readUInt(msdata);
		}
	}
}
