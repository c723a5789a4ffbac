/*
 * Reads a ushort code and then a uint mapId; the two reads must stay in this order to match the
 * layout.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonChangeMapMsg_49_18 : BaseProto
	{
		public ushort code;
		public uint mapId;
		
		public TeamDungeonChangeMapMsg_49_18()
		{
		}
		
		/// <summary>
		/// 49*256 + 18 = 12562.
		/// </summary>
		public static int getCode()
		{
			return 12562;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.mapId = proto_util.readUInt(msdata);
		}
	}
}
