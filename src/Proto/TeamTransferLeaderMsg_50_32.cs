/*
 * Reads a ushort code, a uint isSelf and a string newLeader in order. newLeader has no
 * initializer, so it stays null until read runs.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamTransferLeaderMsg_50_32 : BaseProto
	{
		public ushort code;
		public uint isSelf;
		public string newLeader;
		
		public TeamTransferLeaderMsg_50_32()
		{
		}
		
		/// <summary>
		/// 50*256 + 32 = 12832.
		/// </summary>
		public static int getCode()
		{
			return 12832;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.isSelf = proto_util.readUInt(msdata);
			this.newLeader = proto_util.readString(msdata);
		}
	}
}
