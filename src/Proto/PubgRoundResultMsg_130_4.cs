/*
 * Decodes message 130-4 into rank, round, beKilled and nextRound, four unsigned 32-bit values read
 * in that fixed order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PubgRoundResultMsg_130_4 : BaseProto
	{
		public uint rank;
		public uint round;
		public uint beKilled;
		public uint nextRound;
		
		public PubgRoundResultMsg_130_4()
		{
		}
		
		/// <summary>
		/// 130*256 + 4 = 33284.
		/// </summary>
		public static int getCode()
		{
			return 33284;
		}

		public void read(MemoryStream msdata)
		{
			this.rank = proto_util.readUInt(msdata);
			this.round = proto_util.readUInt(msdata);
			this.beKilled = proto_util.readUInt(msdata);
			this.nextRound = proto_util.readUInt(msdata);
		}
	}
}
