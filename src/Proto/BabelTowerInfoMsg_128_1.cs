/*
 * Decodes message 32769 as a uint, a list of ushorts, a list of PKeyString entries and a final
 * uint.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class BabelTowerInfoMsg_128_1 : BaseProto
	{
		public uint killBoss;
		public List<ushort> rewardedLayers = new List<ushort>();
		public List<PCustomDataType.PKeyString> ranks = new List<PCustomDataType.PKeyString>();
		public uint endTime;
		
		public BabelTowerInfoMsg_128_1()
		{
		}
		
		/// <summary>
		/// 128*256 + 1 = 32769.
		/// </summary>
		public static int getCode()
		{
			return 32769;
		}

		public void read(MemoryStream msdata)
		{
			this.killBoss = proto_util.readUInt(msdata);
			proto_util.readLoopUShort(msdata, this.rewardedLayers);
			PCustomDataType.PKeyString.readLoop(msdata, this.ranks);
			// endTime follows both lists, so it decodes correctly only after each list reader has
			// consumed exactly its own elements.
			this.endTime = proto_util.readUInt(msdata);
		}
	}
}
