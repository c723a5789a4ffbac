/*
 * Decodes three progress fields in a fixed order: a ushort killMon, the uint expRate, then a ulong
 * totalExp. The ulong gives totalExp room well beyond the uint range of expRate.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DungeonExpDungeonProgressMsg_8_70 : BaseProto
	{
		public ushort killMon;
		/// <summary>
		/// Experience bonus in hundredths of a percent (2550 = 25.5%).
		/// </summary>
		public uint expRate;
		public ulong totalExp;
		
		public DungeonExpDungeonProgressMsg_8_70()
		{
		}
		
		/// <summary>
		/// 8*256 + 70 = 2118.
		/// </summary>
		public static int getCode()
		{
			return 2118;
		}

		public void read(MemoryStream msdata)
		{
			this.killMon = proto_util.readUShort(msdata);
			this.expRate = proto_util.readUInt(msdata);
			this.totalExp = proto_util.readULong(msdata);
		}
	}
}
