namespace Proto
{
	using System.IO;

	/// <summary>
	/// Answer to choosing a role: code 0, the role now in the world, when it was created (unix
	/// seconds) and how many times the account has logged in. The world frames follow it.
	/// </summary>
	public class LoginSelectRoleMsg_1_3 : BaseProto
	{
		public ushort code;
		public uint roleId;
		public uint createTime;
		public ushort loginNum;
		
		public LoginSelectRoleMsg_1_3()
		{
		}
		
		/// <summary>
		/// 1*256 + 3 = 259.
		/// </summary>
		public static int getCode()
		{
			return 259;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readUInt(msdata);
			this.createTime = proto_util.readUInt(msdata);
			this.loginNum = proto_util.readUShort(msdata);
		}
	}
}
