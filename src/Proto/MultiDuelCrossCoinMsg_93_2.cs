/*
 * Decodes reply 23810. The payload is one uint, read into num, and nothing else is consumed.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MultiDuelCrossCoinMsg_93_2 : BaseProto
	{
		public uint num;
		
		public MultiDuelCrossCoinMsg_93_2()
		{
		}
		
		/// <summary>
		/// 93*256 + 2 = 23810.
		/// </summary>
		public static int getCode()
		{
			return 23810;
		}

		public void read(MemoryStream msdata)
		{
			this.num = proto_util.readUInt(msdata);
		}
	}
}
