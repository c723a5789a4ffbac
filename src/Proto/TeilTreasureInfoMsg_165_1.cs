namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// 宝箱抽卡界面信息: the treasure event's state, the answer to 165_1. No message class for it
	/// came with the game: the layout was chosen from TeilTreasureModel's fields, which the
	/// treasure views read.
	/// </summary>
	public class TeilTreasureInfoMsg_165_1 : BaseProto
	{
		public bool opened;
		public string opener;
		public uint vipLimit;
		public uint title;
		public bool joined;
		public uint score;
		public uint resetTime;
		/// <summary>
		/// key: the path box (SysTeilTreasureReward id), val: its state (0 not reached, 1 to claim, 2 claimed).
		/// </summary>
		public List<PCustomDataType.PKvt> boxes = new List<PCustomDataType.PKvt>();
		/// <summary>
		/// key: the task (SysTeilTreasure id), val: its completions, type: &gt; 0 while its reward waits.
		/// </summary>
		public List<PCustomDataType.PKvt> tasks = new List<PCustomDataType.PKvt>();

		/// <summary>
		/// 165*256 + 1 = 42241.
		/// </summary>
		public static int getCode()
		{
			return 42241;
		}

		public void read(MemoryStream msdata)
		{
			this.opened = proto_util.readBool(msdata);
			this.opener = proto_util.readString(msdata);
			this.vipLimit = proto_util.readUInt(msdata);
			this.title = proto_util.readUInt(msdata);
			this.joined = proto_util.readBool(msdata);
			this.score = proto_util.readUInt(msdata);
			this.resetTime = proto_util.readUInt(msdata);
			PCustomDataType.PKvt.readLoop(msdata, this.boxes);
			PCustomDataType.PKvt.readLoop(msdata, this.tasks);
		}
	}
}
