/*
 * Reads one uint into mapId; that is the whole body, and nothing else is taken from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class TeamDungeonNotifyEnterMapMsg_49_28 : BaseProto
	{
		public uint mapId;
		
		public TeamDungeonNotifyEnterMapMsg_49_28()
		{
		}
		
		/// <summary>
		/// 49*256 + 28 = 12572.
		/// </summary>
		public static int getCode()
		{
			return 12572;
		}

		public void read(MemoryStream msdata)
		{
			this.mapId = proto_util.readUInt(msdata);
		}
	}
}
