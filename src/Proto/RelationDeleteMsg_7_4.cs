namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The result of deleting a friend (7-4).
	/// </summary>
	public class RelationDeleteMsg_7_4 : BaseProto
	{
		public ushort code;
		public ulong roleId;

		public RelationDeleteMsg_7_4()
		{
		}

		/// <summary>
		/// 7*256 + 4 = 1796.
		/// </summary>
		public static int getCode()
		{
			return 1796;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readULong(msdata);
		}
	}
}
