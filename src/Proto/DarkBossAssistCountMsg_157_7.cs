/*
 * Decodes the dark boss assist counter: a signed int count, then an unsigned int max, read in that
 * order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DarkBossAssistCountMsg_157_7 : BaseProto
	{
		public int count;
		public uint max;
		
		public DarkBossAssistCountMsg_157_7()
		{
		}
		
		/// <summary>
		/// 157*256 + 7 = 40199.
		/// </summary>
		public static int getCode()
		{
			return 40199;
		}

		public void read(MemoryStream msdata)
		{
			this.count = proto_util.readInt(msdata);
			this.max = proto_util.readUInt(msdata);
		}
	}
}
