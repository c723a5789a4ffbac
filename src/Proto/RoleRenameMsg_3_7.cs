namespace Proto
{
	using System.IO;

	/// <summary>
	/// The answer to renaming the hero (Module_3.write_3_7). No message class for it came with the
	/// game: its layout was chosen from its user, ChangeNameControl, which needs only the result
	/// code (0, or the error code of an empty or taken name) and keeps the name it asked for.
	/// </summary>
	public class RoleRenameMsg_3_7 : BaseProto
	{
		public ushort code;
		
		public RoleRenameMsg_3_7()
		{
		}
		
		/// <summary>
		/// 3*256 + 7 = 775.
		/// </summary>
		public static int getCode()
		{
			return 775;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
		}
	}
}
