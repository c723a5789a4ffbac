namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WildLeaderUpdateMsg_135_4 : BaseProto
	{
		public List<PCustomDataType.PKeyValue64> updateList = new List<PCustomDataType.PKeyValue64>();
		public List<uint> ranks = new List<uint>();
		
		public WildLeaderUpdateMsg_135_4()
		{
		}
		
		/// <summary>
		/// 135*256 + 4 = 34564.
		/// </summary>
		public static int getCode()
		{
			return 34564;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue64.readLoop(msdata, this.updateList);
			proto_util.readLoopUInt(msdata, this.ranks);
		}
	}
}
