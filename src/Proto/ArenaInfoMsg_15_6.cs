namespace Proto
{
	using System.IO;

	/// <summary>
	/// 竞技场信息: my arena state, the answer to ArenaMode.ApplyArenaInfo (15_6, no body; asked on
	/// entering the scene and as the arena opens). No message came with the game for the arena: the
	/// command is one of module 15's unused ids (CMD.cs names 15 the arena module; the mall uses
	/// 15_1-5 and 15_10-12) and the field layout was chosen from its users, the ArenaVo fields the
	/// arena's views read.
	/// </summary>
	public class ArenaInfoMsg_15_6 : BaseProto
	{
		public uint rank;
		public uint bestRank;
		public ushort challengeRemainTimes;
		public ushort win;
		public uint cd;
		public ushort buyTimes;
		public uint score;
		public uint upScore;
		public byte dan;
		public byte lastDan;
		public uint seasonTime;
		
		public ArenaInfoMsg_15_6()
		{
		}
		
		/// <summary>
		/// 15*256 + 6 = 3846.
		/// </summary>
		public static int getCode()
		{
			return 3846;
		}

		public void read(MemoryStream msdata)
		{
			this.rank = proto_util.readUInt(msdata);
			this.bestRank = proto_util.readUInt(msdata);
			this.challengeRemainTimes = proto_util.readUShort(msdata);
			this.win = proto_util.readUShort(msdata);
			this.cd = proto_util.readUInt(msdata);
			this.buyTimes = proto_util.readUShort(msdata);
			this.score = proto_util.readUInt(msdata);
			this.upScore = proto_util.readUInt(msdata);
			this.dan = proto_util.readUByte(msdata);
			this.lastDan = proto_util.readUByte(msdata);
			this.seasonTime = proto_util.readUInt(msdata);
		}
	}
}
