/*
 * Decodes a dark boss buy times reply: a ushort result code, then the uint remanTimes count.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DarkBossBuyTimesMsg_157_4 : BaseProto
	{
		public ushort code;
		public uint remanTimes;
		
		public DarkBossBuyTimesMsg_157_4()
		{
		}
		
		/// <summary>
		/// 157*256 + 4 = 40196.
		/// </summary>
		public static int getCode()
		{
			return 40196;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.remanTimes = proto_util.readUInt(msdata);
		}
	}
}
