namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The result of a friend request (7-2).
	/// </summary>
	public class RelationAskMsg_7_2 : BaseProto
	{
		public ushort code;
		public ulong roleId;

		public RelationAskMsg_7_2()
		{
		}

		/// <summary>
		/// 7*256 + 2 = 1794.
		/// </summary>
		public static int getCode()
		{
			return 1794;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readULong(msdata);
		}
	}
}
