/*
 * Decodes reply 23815. The payload is one uint, read into time, and nothing else is consumed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MultiDuelStartFightMsg_93_7 : BaseProto
	{
		public uint time;
		
		public MultiDuelStartFightMsg_93_7()
		{
		}
		
		/// <summary>
		/// 93*256 + 7 = 23815.
		/// </summary>
		public static int getCode()
		{
			return 23815;
		}

		public void read(MemoryStream msdata)
		{
			this.time = proto_util.readUInt(msdata);
		}
	}
}
