/*
 * Reads one unsigned byte into remainTimes, so the value ranges from 0 to 255; nothing else is
 * consumed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TransPowerInfoMsg_145_1 : BaseProto
	{
		public byte remainTimes;
		
		public TransPowerInfoMsg_145_1()
		{
		}
		
		/// <summary>
		/// 145*256 + 1 = 37121.
		/// </summary>
		public static int getCode()
		{
			return 37121;
		}

		public void read(MemoryStream msdata)
		{
			this.remainTimes = proto_util.readUByte(msdata);
		}
	}
}
