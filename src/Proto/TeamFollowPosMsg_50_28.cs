/*
 * Reads three uints in fixed order: mapId first, then the x and y coordinates. Because x and y are
 * unsigned, they can never be negative.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamFollowPosMsg_50_28 : BaseProto
	{
		public uint mapId;
		public uint x;
		public uint y;
		
		public TeamFollowPosMsg_50_28()
		{
		}
		
		/// <summary>
		/// 50*256 + 28 = 12828.
		/// </summary>
		public static int getCode()
		{
			return 12828;
		}

		public void read(MemoryStream msdata)
		{
			this.mapId = proto_util.readUInt(msdata);
			this.x = proto_util.readUInt(msdata);
			this.y = proto_util.readUInt(msdata);
		}
	}
}
