/*
 * Decodes message 7544: five uint values (actId, lvl, exp, expire and totalWeek), a bool isLuxuly,
 * then lists of PPassportLvlReward and PPassportTarget entries.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class GiftPassportInfoMsg_29_120 : BaseProto
	{
		public uint actId;
		public uint lvl;
		public uint exp;
		public uint expire;
		public uint totalWeek;
		public bool isLuxuly;
		public List<PCustomDataType.PPassportLvlReward> lvlRewardLsit = new List<PCustomDataType.PPassportLvlReward>();
		public List<PCustomDataType.PPassportTarget> taskList = new List<PCustomDataType.PPassportTarget>();
		
		public GiftPassportInfoMsg_29_120()
		{
		}
		
		/// <summary>
		/// 29*256 + 120 = 7544.
		/// </summary>
		public static int getCode()
		{
			return 7544;
		}

		/// <summary>
		/// The bool sits between the fixed uints and the lists. The two lists are read back to
		/// back, so taskList starts exactly where the entries of lvlRewardLsit end, and any
		/// mismatch in the first list corrupts the second.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			this.actId = proto_util.readUInt(msdata);
			this.lvl = proto_util.readUInt(msdata);
			this.exp = proto_util.readUInt(msdata);
			this.expire = proto_util.readUInt(msdata);
			this.totalWeek = proto_util.readUInt(msdata);
			this.isLuxuly = proto_util.readBool(msdata);
			PCustomDataType.PPassportLvlReward.readLoop(msdata, this.lvlRewardLsit);
			PCustomDataType.PPassportTarget.readLoop(msdata, this.taskList);
		}
	}
}
