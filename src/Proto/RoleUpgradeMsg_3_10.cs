namespace Proto
{
	using System.IO;

	/// <summary>
	/// 升级: the hero's new level with its exp, pushed by the server when the hero levels up.
	/// No message class for it came with the game: the command (3_10, unused by anything else in
	/// module 3) and the field layout were chosen from its users, MeVo's level, exp and expFull
	/// and RoleMode's oldLevel/newLevel that the views listening for PLAYER_UPGRADE_INFO read.
	/// </summary>
	public class RoleUpgradeMsg_3_10 : BaseProto
	{
		public int level;
		public ulong exp;
		public ulong expFull;
		
		public RoleUpgradeMsg_3_10()
		{
		}
		
		/// <summary>
		/// 3*256 + 10 = 778.
		/// </summary>
		public static int getCode()
		{
			return 778;
		}

		public void read(MemoryStream msdata)
		{
			this.level = proto_util.readInt(msdata);
			this.exp = proto_util.readULong(msdata);
			this.expFull = proto_util.readULong(msdata);
		}
	}
}
