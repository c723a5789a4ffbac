/*
 * Decodes message 150/2 as two ushorts read in order, code first and id second; both are unsigned
 * 16-bit, so id never exceeds 65535.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MainChapterGetRewardMsg_150_2 : BaseProto
	{
		public ushort code;
		public ushort id;
		
		public MainChapterGetRewardMsg_150_2()
		{
		}
		
		/// <summary>
		/// 150*256 + 2 = 38402.
		/// </summary>
		public static int getCode()
		{
			return 38402;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.id = proto_util.readUShort(msdata);
		}
	}
}
