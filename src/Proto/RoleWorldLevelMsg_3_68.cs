namespace Proto
{
	using System.IO;

	/// <summary>
	/// 等级突破: the answer to the level break (3_68, sent by RoleLevelBreakView's break button),
	/// with the world level's break stages after it. No reply class for it came with the game: the
	/// field layout was chosen from its user, RoleMode.RoleWorldLevelInfo, which RoleLevelBreakView
	/// reads.
	/// </summary>
	public class RoleWorldLevelMsg_3_68 : BaseProto
	{
		public ushort code;
		/// <summary>
		/// The stages follow the code only when the server sends them (not after a refusal).
		/// </summary>
		public bool hasStages;
		public int nowadaysGrade;
		public int nextGrade;
		public uint startTime;
		
		public RoleWorldLevelMsg_3_68()
		{
		}
		
		/// <summary>
		/// 3*256 + 68 = 836.
		/// </summary>
		public static int getCode()
		{
			return 836;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.hasStages = msdata.Position < msdata.Length;
			if (this.hasStages)
			{
				this.nowadaysGrade = proto_util.readInt(msdata);
				this.nextGrade = proto_util.readInt(msdata);
				this.startTime = proto_util.readUInt(msdata);
			}
		}
	}
}
