namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Answer to role creation: code 0 and the new role as the list's one element, or an error
	/// code (name taken, empty name, ...) and an empty list.
	/// </summary>
	public class LoginCreateRoleMsg_1_2 : BaseProto
	{
		public ushort code;
		public List<PCustomDataType.PLoginInfo> list = new List<PCustomDataType.PLoginInfo>();
		
		public LoginCreateRoleMsg_1_2()
		{
		}
		
		/// <summary>
		/// 1*256 + 2 = 258.
		/// </summary>
		public static int getCode()
		{
			return 258;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			PCustomDataType.PLoginInfo.readLoop(msdata, this.list);
		}
	}
}
