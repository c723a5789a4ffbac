/*
 * Decodes message 4/20, whose payload is a single unsigned 64-bit value read with readULong into
 * killer.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class MapMultiBattleMonDeadMsg_4_20 : BaseProto
	{
		public ulong killer;
		
		public MapMultiBattleMonDeadMsg_4_20()
		{
		}
		
		/// <summary>
		/// 4*256 + 20 = 1044.
		/// </summary>
		public static int getCode()
		{
			return 1044;
		}

		public void read(MemoryStream msdata)
		{
			this.killer = proto_util.readULong(msdata);
		}
	}
}
