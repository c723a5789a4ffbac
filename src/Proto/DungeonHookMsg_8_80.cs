/*
 * Decodes five uint fields in the fixed order effValue, liveness, time, effTime, lastMap. All five
 * use the same reader, so swapping two read calls would not fail; it would quietly put values into
 * the wrong fields.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonHookMsg_8_80 : BaseProto
	{
		public uint effValue;
		public uint liveness;
		public uint time;
		public uint effTime;
		public uint lastMap;
		
		public DungeonHookMsg_8_80()
		{
		}
		
		/// <summary>
		/// 8*256 + 80 = 2128.
		/// </summary>
		public static int getCode()
		{
			return 2128;
		}

		public void read(MemoryStream msdata)
		{
			this.effValue = proto_util.readUInt(msdata);
			this.liveness = proto_util.readUInt(msdata);
			this.time = proto_util.readUInt(msdata);
			this.effTime = proto_util.readUInt(msdata);
			this.lastMap = proto_util.readUInt(msdata);
		}
	}
}
