namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The result of deleting a revenge entry (7-9).
	/// </summary>
	public class RelationEnemyDeleteMsg_7_9 : BaseProto
	{
		public ushort code;
		public ulong roleId;

		public RelationEnemyDeleteMsg_7_9()
		{
		}

		/// <summary>
		/// 7*256 + 9 = 1801.
		/// </summary>
		public static int getCode()
		{
			return 1801;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readULong(msdata);
		}
	}
}
