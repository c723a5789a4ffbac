namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The team dungeons' attempts left. No message came with the game for it: the command (49_9,
	/// unused in module 49, the team dungeons' module) and the field layout were chosen from its
	/// users: DungeonTeamView asks it as it opens (DungeonTeamControl.RequestForTimesLeft, no
	/// body) and reads DungeonTeamMode's TimesLeftList (the attempts left, one a dungeon in config
	/// order) and passList (the SysDungeonTeam unikeys cleared once).
	/// </summary>
	public class TeamDungeonTimesLeftMsg_49_9 : BaseProto
	{
		public List<uint> timesLeft = new List<uint>();
		public List<uint> passList = new List<uint>();

		public TeamDungeonTimesLeftMsg_49_9()
		{
		}

		/// <summary>
		/// 49*256 + 9 = 12553.
		/// </summary>
		public static int getCode()
		{
			return 12553;
		}

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopUInt(msdata, this.timesLeft);
			proto_util.readLoopUInt(msdata, this.passList);
		}
	}
}
