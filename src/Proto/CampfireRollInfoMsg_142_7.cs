/*
 * Decodes campfire roll availability: one unsigned byte for canRoll, then an unsigned int time,
 * read in that order from the stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class CampfireRollInfoMsg_142_7 : BaseProto
	{
		public byte canRoll;
		public uint time;
		
		public CampfireRollInfoMsg_142_7()
		{
		}
		
		/// <summary>
		/// 142*256 + 7 = 36359.
		/// </summary>
		public static int getCode()
		{
			return 36359;
		}

		public void read(MemoryStream msdata)
		{
			this.canRoll = proto_util.readUByte(msdata);
			this.time = proto_util.readUInt(msdata);
		}
	}
}
