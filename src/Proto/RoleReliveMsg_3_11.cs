namespace Proto
{
	using System.IO;

	/// <summary>
	/// 复活: the answer to the revive (3_11, RoleMode.ReLife). No revive message came with the game:
	/// the command (3_11, unused by anything else in module 3) and the field layout were chosen
	/// from its users, the hero's HP (MeVo) and, for a revive at the revive point, the tile the
	/// hero stands on after it (0, 0: where he fell).
	/// </summary>
	public class RoleReliveMsg_3_11 : BaseProto
	{
		public ushort code;
		public ulong hp;
		public ushort x;
		public ushort y;
		
		public RoleReliveMsg_3_11()
		{
		}
		
		/// <summary>
		/// 3*256 + 11 = 779.
		/// </summary>
		public static int getCode()
		{
			return 779;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.hp = proto_util.readULong(msdata);
			this.x = proto_util.readUShort(msdata);
			this.y = proto_util.readUShort(msdata);
		}
	}
}
