/*
 * Decodes message 166/1 as five fixed fields read back to back: uint score, signed int freeTime,
 * uint price, uint price10 and uint remainTimes. It has no sequences, so every decode makes the
 * same five reads.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class LottoInfoMsg_166_1 : BaseProto
	{
		public uint score;
		public int freeTime;
		public uint price;
		public uint price10;
		public uint remainTimes;
		
		public LottoInfoMsg_166_1()
		{
		}
		
		/// <summary>
		/// 166*256 + 1 = 42497.
		/// </summary>
		public static int getCode()
		{
			return 42497;
		}

		public void read(MemoryStream msdata)
		{
			this.score = proto_util.readUInt(msdata);
			this.freeTime = proto_util.readInt(msdata);
			this.price = proto_util.readUInt(msdata);
			this.price10 = proto_util.readUInt(msdata);
			this.remainTimes = proto_util.readUInt(msdata);
		}
	}
}
