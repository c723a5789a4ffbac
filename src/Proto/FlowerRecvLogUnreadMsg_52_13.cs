/*
 * Decodes a single uint, state, from the stream; read consumes no other field, and state stays 0
 * until read is called.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class FlowerRecvLogUnreadMsg_52_13 : BaseProto
	{
		public uint state;
		
		public FlowerRecvLogUnreadMsg_52_13()
		{
		}
		
		/// <summary>
		/// 52*256 + 13 = 13325.
		/// </summary>
		public static int getCode()
		{
			return 13325;
		}

		public void read(MemoryStream msdata)
		{
			this.state = proto_util.readUInt(msdata);
		}
	}
}
