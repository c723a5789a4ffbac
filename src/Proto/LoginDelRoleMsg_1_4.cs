namespace Proto
{
	using System.IO;

	/// <summary>
	/// Answer to deleting a role: code 0 and the id of the role removed.
	/// </summary>
	public class LoginDelRoleMsg_1_4 : BaseProto
	{
		public ushort code;
		public uint roleId;
		
		public LoginDelRoleMsg_1_4()
		{
		}
		
		/// <summary>
		/// 1*256 + 4 = 260.
		/// </summary>
		public static int getCode()
		{
			return 260;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readUInt(msdata);
		}
	}
}
