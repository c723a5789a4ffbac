namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class PubgBattleUpdateMsg_130_3 : BaseProto
	{
		public List<PCustomDataType.PKeyValue64> updateList = new List<PCustomDataType.PKeyValue64>();
		public uint battleRanks;
		
		public PubgBattleUpdateMsg_130_3()
		{
		}
		
		/// <summary>
		/// 130*256 + 3 = 33283.
		/// </summary>
		public static int getCode()
		{
			return 33283;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue64.readLoop(msdata, this.updateList);
			this.battleRanks = proto_util.readUInt(msdata);
		}
	}
}
