/*
 * Decodes message 34054 as two consecutive uints, bossId first and rebornTime second. Reversing
 * the reads would swap the two values.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AdamTempleBossRebornMsg_133_6 : BaseProto
	{
		public uint bossId;
		public uint rebornTime;
		
		public AdamTempleBossRebornMsg_133_6()
		{
		}
		
		/// <summary>
		/// 133*256 + 6 = 34054.
		/// </summary>
		public static int getCode()
		{
			return 34054;
		}

		public void read(MemoryStream msdata)
		{
			this.bossId = proto_util.readUInt(msdata);
			this.rebornTime = proto_util.readUInt(msdata);
		}
	}
}
