/*
 * Decodes message 118-2 into a 16-bit code, a 32-bit value, a single-byte id and a 32-bit
 * gainTimes.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class RewardFindSingleFindMsg_118_2 : BaseProto
	{
		public ushort code;
		public uint value;
		public byte id;
		public uint gainTimes;
		
		public RewardFindSingleFindMsg_118_2()
		{
		}
		
		/// <summary>
		/// 118*256 + 2 = 30210.
		/// </summary>
		public static int getCode()
		{
			return 30210;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.value = proto_util.readUInt(msdata);
			// id is one unsigned byte (0 to 255) between two 32-bit fields, so reading it with a
			// wider call would misalign gainTimes.
			this.id = proto_util.readUByte(msdata);
			this.gainTimes = proto_util.readUInt(msdata);
		}
	}
}
