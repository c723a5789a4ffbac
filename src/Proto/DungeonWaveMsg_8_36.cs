/*
 * Decodes two ushorts, wave then waveSum, each limited to 0 through 65535. Since they share one
 * type, only the order of the reads keeps them apart.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonWaveMsg_8_36 : BaseProto
	{
		public ushort wave;
		public ushort waveSum;
		
		public DungeonWaveMsg_8_36()
		{
		}
		
		/// <summary>
		/// 8*256 + 36 = 2084.
		/// </summary>
		public static int getCode()
		{
			return 2084;
		}

		public void read(MemoryStream msdata)
		{
			this.wave = proto_util.readUShort(msdata);
			this.waveSum = proto_util.readUShort(msdata);
		}
	}
}
