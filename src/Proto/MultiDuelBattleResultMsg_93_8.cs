/*
 * Decodes reply 23816: a uint result followed by two PMdResult lists, up then down, each filled by
 * readLoop. The order is fixed, so the second list starts where the first ends.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MultiDuelBattleResultMsg_93_8 : BaseProto
	{
		public uint result;
		public List<PCustomDataType.PMdResult> up = new List<PCustomDataType.PMdResult>();
		public List<PCustomDataType.PMdResult> down = new List<PCustomDataType.PMdResult>();
		
		public MultiDuelBattleResultMsg_93_8()
		{
		}
		
		/// <summary>
		/// 93*256 + 8 = 23816.
		/// </summary>
		public static int getCode()
		{
			return 23816;
		}

		public void read(MemoryStream msdata)
		{
			this.result = proto_util.readUInt(msdata);
			PCustomDataType.PMdResult.readLoop(msdata, this.up);
			PCustomDataType.PMdResult.readLoop(msdata, this.down);
		}
	}
}
