/*
 * Decodes message 20-2 into isWorship, read as a raw unsigned byte rather than a bool, so any
 * value from 0 to 255 can arrive.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class RankWorshipInfoMsg_20_2 : BaseProto
	{
		public byte isWorship;
		
		public RankWorshipInfoMsg_20_2()
		{
		}
		
		/// <summary>
		/// 20*256 + 2 = 5122.
		/// </summary>
		public static int getCode()
		{
			return 5122;
		}

		public void read(MemoryStream msdata)
		{
			this.isWorship = proto_util.readUByte(msdata);
		}
	}
}
