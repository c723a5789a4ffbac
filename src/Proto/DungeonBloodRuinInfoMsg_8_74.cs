/*
 * Decodes blood ruin dungeon info: an unsigned int layer, then three single unsigned bytes, star,
 * maxTimes and remainTimes, read in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonBloodRuinInfoMsg_8_74 : BaseProto
	{
		public uint layer;
		public byte star;
		public byte maxTimes;
		public byte remainTimes;
		
		public DungeonBloodRuinInfoMsg_8_74()
		{
		}
		
		/// <summary>
		/// 8*256 + 74 = 2122.
		/// </summary>
		public static int getCode()
		{
			return 2122;
		}

		public void read(MemoryStream msdata)
		{
			this.layer = proto_util.readUInt(msdata);
			this.star = proto_util.readUByte(msdata);
			this.maxTimes = proto_util.readUByte(msdata);
			this.remainTimes = proto_util.readUByte(msdata);
		}
	}
}
