/*
 * Decodes a dungeon enter count purchase: group and remain as unsigned ints, then buy as a signed
 * int, read in that order.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonBuyEnterCountMsg_8_63 : BaseProto
	{
		public uint group;
		public uint remain;
		public int buy;
		
		public DungeonBuyEnterCountMsg_8_63()
		{
		}
		
		/// <summary>
		/// 8*256 + 63 = 2111.
		/// </summary>
		public static int getCode()
		{
			return 2111;
		}

		public void read(MemoryStream msdata)
		{
			this.group = proto_util.readUInt(msdata);
			this.remain = proto_util.readUInt(msdata);
			this.buy = proto_util.readInt(msdata);
		}
	}
}
