/*
 * Decodes the reply to answering a friend request: a big-endian result code, a role id and a
 * one-byte flag, read in that fixed order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The result of answering a friend request (7-3).
	/// </summary>
	public class RelationReplyMsg_7_3 : BaseProto
	{
		public ushort code;
		public ulong roleId;
		public bool agree;

		public RelationReplyMsg_7_3()
		{
		}

		/// <summary>
		/// 7*256 + 3 = 1795.
		/// </summary>
		public static int getCode()
		{
			return 1795;
		}

		public void read(MemoryStream msdata)
		{
			// Each read advances the stream, and a message shorter than 2 + 8 + 1 = 11 bytes
			// throws EndOfStreamException.
			this.code = proto_util.readUShort(msdata);
			this.roleId = proto_util.readULong(msdata);
			this.agree = proto_util.readBool(msdata);
		}
	}
}
