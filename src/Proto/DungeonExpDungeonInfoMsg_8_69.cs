/*
 * Decodes a message with one unsigned count, remainTimes, read as a uint; read takes no other
 * field from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonExpDungeonInfoMsg_8_69 : BaseProto
	{
		public uint remainTimes;
		
		public DungeonExpDungeonInfoMsg_8_69()
		{
		}
		
		/// <summary>
		/// 8*256 + 69 = 2117.
		/// </summary>
		public static int getCode()
		{
			return 2117;
		}

		public void read(MemoryStream msdata)
		{
			this.remainTimes = proto_util.readUInt(msdata);
		}
	}
}
