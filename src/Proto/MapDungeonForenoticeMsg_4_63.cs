/*
 * Decodes message 4/63 as a uint mapId followed by a ushort phase; phase is 16-bit here but a uint
 * in 4/58.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MapDungeonForenoticeMsg_4_63 : BaseProto
	{
		public uint mapId;
		public ushort phase;
		
		public MapDungeonForenoticeMsg_4_63()
		{
		}
		
		/// <summary>
		/// 4*256 + 63 = 1087.
		/// </summary>
		public static int getCode()
		{
			return 1087;
		}

		public void read(MemoryStream msdata)
		{
			this.mapId = proto_util.readUInt(msdata);
			this.phase = proto_util.readUShort(msdata);
		}
	}
}
