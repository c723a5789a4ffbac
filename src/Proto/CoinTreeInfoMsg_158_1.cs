/*
 * Decodes the coin tree state: the result code, the free time, the max and used shake counts, and
 * last a looped key-value result list.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class CoinTreeInfoMsg_158_1 : BaseProto
	{
		public ushort code;
		public int freeTime;
		public uint maxTimes;
		public uint shookTimes;
		public List<PCustomDataType.PKeyValue> result = new List<PCustomDataType.PKeyValue>();
		
		public CoinTreeInfoMsg_158_1()
		{
		}
		
		/// <summary>
		/// 158*256 + 1 = 40449.
		/// </summary>
		public static int getCode()
		{
			return 40449;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			// freeTime is read as a signed int, while the two counters that follow are unsigned.
			this.freeTime = proto_util.readInt(msdata);
			this.maxTimes = proto_util.readUInt(msdata);
			this.shookTimes = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.result);
		}
	}
}
