/*
 * Decodes message 34053, whose payload is a single uint stored in bossId.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AdamTempleRebornNoticeMsg_133_5 : BaseProto
	{
		public uint bossId;
		
		public AdamTempleRebornNoticeMsg_133_5()
		{
		}
		
		/// <summary>
		/// 133*256 + 5 = 34053.
		/// </summary>
		public static int getCode()
		{
			return 34053;
		}

		public void read(MemoryStream msdata)
		{
			this.bossId = proto_util.readUInt(msdata);
		}
	}
}
