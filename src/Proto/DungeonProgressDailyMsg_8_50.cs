/*
 * Decodes six fields in order: three uints (extraParam, rewardData, rewardN), then three single
 * bytes (type, wave, waveSum). Each byte field holds only 0 through 255, so wave and waveSum
 * cannot exceed 255 here.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonProgressDailyMsg_8_50 : BaseProto
	{
		public uint extraParam;
		public uint rewardData;
		public uint rewardN;
		public byte type;
		public byte wave;
		public byte waveSum;
		
		public DungeonProgressDailyMsg_8_50()
		{
		}
		
		/// <summary>
		/// 8*256 + 50 = 2098.
		/// </summary>
		public static int getCode()
		{
			return 2098;
		}

		public void read(MemoryStream msdata)
		{
			this.extraParam = proto_util.readUInt(msdata);
			this.rewardData = proto_util.readUInt(msdata);
			this.rewardN = proto_util.readUInt(msdata);
			this.type = proto_util.readUByte(msdata);
			this.wave = proto_util.readUByte(msdata);
			this.waveSum = proto_util.readUByte(msdata);
		}
	}
}
