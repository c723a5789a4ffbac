/*
 * Reads one uint into rebornTime; nothing else is consumed, so this is the message's whole body.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WildLeaderBossRebornMsg_135_5 : BaseProto
	{
		public uint rebornTime;
		
		public WildLeaderBossRebornMsg_135_5()
		{
		}
		
		/// <summary>
		/// 135*256 + 5 = 34565.
		/// </summary>
		public static int getCode()
		{
			return 34565;
		}

		public void read(MemoryStream msdata)
		{
			this.rebornTime = proto_util.readUInt(msdata);
		}
	}
}
