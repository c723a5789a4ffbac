/*
 * Decodes message 41729 by reading a uint, then a signed int, then a list of PBossSimple entries,
 * strictly in that order from one stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class AbyssBossInfoMsg_163_1 : BaseProto
	{
		public uint remainTimes;
		public int buyTimes;
		/// <summary>
		/// Created with the instance, so readLoop always receives a non-null list to fill.
		/// </summary>
		public List<PCustomDataType.PBossSimple> bossInfo = new List<PCustomDataType.PBossSimple>();
		
		public AbyssBossInfoMsg_163_1()
		{
		}
		
		/// <summary>
		/// 163*256 + 1 = 41729.
		/// </summary>
		public static int getCode()
		{
			return 41729;
		}

		public void read(MemoryStream msdata)
		{
			this.remainTimes = proto_util.readUInt(msdata);
			this.buyTimes = proto_util.readInt(msdata);
			PCustomDataType.PBossSimple.readLoop(msdata, this.bossInfo);
		}
	}
}
