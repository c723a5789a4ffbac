/*
 * Decodes a list of PDungeonMapInfo records into group, with each element parsed by
 * PDungeonMapInfo.readLoop. The list is created with the object, so it is empty, never null,
 * before read.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonGroupInfoMsg_8_3 : BaseProto
	{
		public List<PCustomDataType.PDungeonMapInfo> group = new List<PCustomDataType.PDungeonMapInfo>();
		
		public DungeonGroupInfoMsg_8_3()
		{
		}
		
		/// <summary>
		/// 8*256 + 3 = 2051.
		/// </summary>
		public static int getCode()
		{
			return 2051;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PDungeonMapInfo.readLoop(msdata, this.group);
		}
	}
}
