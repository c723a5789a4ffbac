/*
 * Decodes the dark boss overview: a looped list of PDarkBoss entries, then a signed int buyTimes
 * and a single unsigned byte remanTimes. Both are read only after the list is fully taken.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class DarkBossInfoMsg_157_1 : BaseProto
	{
		public List<PCustomDataType.PDarkBoss> info = new List<PCustomDataType.PDarkBoss>();
		public int buyTimes;
		public byte remanTimes;
		
		public DarkBossInfoMsg_157_1()
		{
		}
		
		/// <summary>
		/// 157*256 + 1 = 40193.
		/// </summary>
		public static int getCode()
		{
			return 40193;
		}

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PDarkBoss.readLoop(msdata, this.info);
			this.buyTimes = proto_util.readInt(msdata);
			this.remanTimes = proto_util.readUByte(msdata);
		}
	}
}
