/*
 * Decodes a ushort code, a uint isSelf, a string fromName and a uint fromId, in that sequence.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamApplyLeaderMsg_50_33 : BaseProto
	{
		public ushort code;
		public uint isSelf;
		public string fromName;
		public uint fromId;
		
		public TeamApplyLeaderMsg_50_33()
		{
		}
		
		/// <summary>
		/// 50*256 + 33 = 12833.
		/// </summary>
		public static int getCode()
		{
			return 12833;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.isSelf = proto_util.readUInt(msdata);
			// The string sits between two numeric fields, so fromId can only be read once
			// readString has consumed the whole name.
			this.fromName = proto_util.readString(msdata);
			this.fromId = proto_util.readUInt(msdata);
		}
	}
}
