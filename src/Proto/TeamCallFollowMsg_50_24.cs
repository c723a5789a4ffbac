/*
 * Decodes a ushort code followed by a uint isSelf, read in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamCallFollowMsg_50_24 : BaseProto
	{
		public ushort code;
		public uint isSelf;
		
		public TeamCallFollowMsg_50_24()
		{
		}
		
		/// <summary>
		/// 50*256 + 24 = 12824.
		/// </summary>
		public static int getCode()
		{
			return 12824;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.isSelf = proto_util.readUInt(msdata);
		}
	}
}
