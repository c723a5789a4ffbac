/*
 * Decodes a single uint, num; read takes only that field, so num is 0 on a fresh instance until
 * read runs.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FlowerRecvEggMsg_52_14 : BaseProto
	{
		public uint num;
		
		public FlowerRecvEggMsg_52_14()
		{
		}
		
		/// <summary>
		/// 52*256 + 14 = 13326.
		/// </summary>
		public static int getCode()
		{
			return 13326;
		}

		public void read(MemoryStream msdata)
		{
			this.num = proto_util.readUInt(msdata);
		}
	}
}
