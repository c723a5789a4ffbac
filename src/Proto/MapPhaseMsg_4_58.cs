/*
 * Decodes message 4/58 as two uints read in order, endTime first and then phase; swapping the
 * reads would exchange their values without any error.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MapPhaseMsg_4_58 : BaseProto
	{
		public uint endTime;
		public uint phase;
		
		public MapPhaseMsg_4_58()
		{
		}
		
		/// <summary>
		/// 4*256 + 58 = 1082.
		/// </summary>
		public static int getCode()
		{
			return 1082;
		}

		public void read(MemoryStream msdata)
		{
			this.endTime = proto_util.readUInt(msdata);
			this.phase = proto_util.readUInt(msdata);
		}
	}
}
