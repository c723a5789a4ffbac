namespace Proto
{
	using System.IO;

	/// <summary>
	/// The answer to learning a guild skill's next level. Its field layout was chosen from its
	/// users: GuildMode.LearnSkill(skillId) asks it (31_37), and GuildMode.UpdateLearnSkill(skillId,
	/// nextId) takes the skill learned and the one that replaces it, after a result code as the
	/// module's other answers carry.
	/// </summary>
	public class GuildSkillLearnMsg_31_37 : BaseProto
	{
		public ushort code;
		public uint skillId;
		public uint nextId;

		public GuildSkillLearnMsg_31_37()
		{
		}

		/// <summary>
		/// 31*256 + 37 = 7973.
		/// </summary>
		public static int getCode()
		{
			return 7973;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.skillId = proto_util.readUInt(msdata);
			this.nextId = proto_util.readUInt(msdata);
		}
	}
}
