/*
 * Decodes message 7559: a list of PKeyValue pairs in goalState, then a uint rankType.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftUpdateGoalStateMsg_29_135 : BaseProto
	{
		public List<PCustomDataType.PKeyValue> goalState = new List<PCustomDataType.PKeyValue>();
		public uint rankType;
		
		public GiftUpdateGoalStateMsg_29_135()
		{
		}
		
		/// <summary>
		/// 29*256 + 135 = 7559.
		/// </summary>
		public static int getCode()
		{
			return 7559;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, this.goalState);
			// rankType is read as a uint here, while message 7558 reads its rankType as a ushort.
			this.rankType = proto_util.readUInt(msdata);
		}
	}
}
