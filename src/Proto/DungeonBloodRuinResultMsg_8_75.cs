/*
 * Decodes a blood ruin dungeon result: the unsigned int layer first, then star as one unsigned
 * byte.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonBloodRuinResultMsg_8_75 : BaseProto
	{
		public uint layer;
		public byte star;
		
		public DungeonBloodRuinResultMsg_8_75()
		{
		}
		
		/// <summary>
		/// 8*256 + 75 = 2123.
		/// </summary>
		public static int getCode()
		{
			return 2123;
		}

		public void read(MemoryStream msdata)
		{
			this.layer = proto_util.readUInt(msdata);
			this.star = proto_util.readUByte(msdata);
		}
	}
}
