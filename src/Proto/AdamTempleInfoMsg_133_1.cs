/*
 * Decodes message 34049 as a single list of PBossSimple entries. Message 41729 reads the same
 * element type, but only after two counters.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AdamTempleInfoMsg_133_1 : BaseProto
	{
		public List<PCustomDataType.PBossSimple> bossInfo = new List<PCustomDataType.PBossSimple>();
		
		public AdamTempleInfoMsg_133_1()
		{
		}
		
		/// <summary>
		/// 133*256 + 1 = 34049.
		/// </summary>
		public static int getCode()
		{
			return 34049;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PBossSimple.readLoop(msdata, this.bossInfo);
		}
	}
}
