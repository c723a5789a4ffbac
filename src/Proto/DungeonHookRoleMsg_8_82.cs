/*
 * Decodes two uints, mapId then num, in that order. The two share one type, so only the order of
 * the read calls keeps them apart.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonHookRoleMsg_8_82 : BaseProto
	{
		public uint mapId;
		public uint num;
		
		public DungeonHookRoleMsg_8_82()
		{
		}
		
		/// <summary>
		/// 8*256 + 82 = 2130.
		/// </summary>
		public static int getCode()
		{
			return 2130;
		}

		public void read(MemoryStream msdata)
		{
			this.mapId = proto_util.readUInt(msdata);
			this.num = proto_util.readUInt(msdata);
		}
	}
}
