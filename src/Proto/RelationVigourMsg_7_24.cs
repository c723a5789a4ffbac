namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The result of claiming (type 1) or giving (type 2) stamina to a friend, roleId 0 for all (7-24).
	/// </summary>
	public class RelationVigourMsg_7_24 : BaseProto
	{
		public ushort code;
		public ulong roleId;
		public byte type;

		public RelationVigourMsg_7_24()
		{
		}

		/// <summary>
		/// 7*256 + 24 = 1816.
		/// </summary>
		public static int getCode()
		{
			return 1816;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readULong(msdata);
			this.type = proto_util.readUByte(msdata);
		}
	}
}
