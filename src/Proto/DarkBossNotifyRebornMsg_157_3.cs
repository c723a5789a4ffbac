/*
 * Decodes a dark boss reborn notice as two unsigned ints, bossId then hpFull, read in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DarkBossNotifyRebornMsg_157_3 : BaseProto
	{
		public uint bossId;
		public uint hpFull;
		
		public DarkBossNotifyRebornMsg_157_3()
		{
		}
		
		/// <summary>
		/// 157*256 + 3 = 40195.
		/// </summary>
		public static int getCode()
		{
			return 40195;
		}

		public void read(MemoryStream msdata)
		{
			this.bossId = proto_util.readUInt(msdata);
			this.hpFull = proto_util.readUInt(msdata);
		}
	}
}
